/*
 * Runs SQL text against a database reached through DataProvider, whose CreateConnection,
 * CreateCommand and CreateDataAdapter build the objects used here. All execute methods get their
 * connection from GetConnect, open it if needed and run the statement. Any failure goes through
 * DataProvider.HandleException. The connection is cached in a field: ExecuteNonQuery,
 * ExecuteScalar, ExecuteDataTable and ExecuteDataSet dispose it when done, which closes it so the
 * next GetConnect builds a fresh one. ExecuteReader instead clears the field and hands the open
 * connection to the reader it returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using DentistRepository.Infrastructure;
using System.Data.Common;

namespace DentistRepository
{
    /**
     * 帮助类：包括需要操作数据库的方法
     **/
    public class SQLHelper
    {
        /// <summary>
        /// Null until the constructor sets it or the first GetConnect copies
        /// provider.ConnectionString.
        /// </summary>
        private string connStr;
        /// <summary>
        /// Cached connection, reused by GetConnect while its State is anything but Closed.
        /// </summary>
        private DbConnection connect;
        private DataProvider provider = new DataProvider();

        /// <summary>
        /// 初使化数据库辅助对象,使用默认的数据库连接字符串
        /// </summary>
        public SQLHelper()
        {
        }

        /// <summary>
        /// 初使化数据辅助工具,并指定连接字符串
        /// </summary>
        /// <param name="connStr"></param>
        public SQLHelper(string connStr)
        {
            // A null argument behaves like the default constructor, because GetConnect then falls
            // back to the provider's string.
            this.connStr = connStr;
        }
        /// <summary>
        /// 获取一个默认的数据库连接
        /// </summary>
        /// <returns>默认的数据库连接</returns>
        public DbConnection GetConnect()
        {
            if (this.connStr == null)
            {
                // Resolved once; later calls keep this string and do not read the provider again.
                this.connStr = provider.ConnectionString;
            }
            // After a using block disposes the connection its State is Closed, so this branch
            // creates a new connection for the next call.
            if (this.connect == null || this.connect.State == ConnectionState.Closed)
            {
                this.connect = provider.CreateConnection(connStr);
            }
            return connect;
        }

        /// <summary>
        /// 返回SQL SERVER 服务器名
        /// </summary>
        public string GetServerName()
        {
            // Picks a server-name query per provider type; the template database gets a fixed
            // label, and any type not listed returns null.
            switch (provider.DataProviderType)
            {
                case DataProviderType.SQLServer:
                    return ExecuteScalar("select @@SERVERNAME").ToString();
                case DataProviderType.EmbeddedSQLA:
                case DataProviderType.iAnywhereClient:
                case DataProviderType.iAnywhereServer:
                    return ExecuteScalar("SELECT Property('MachineName')").ToString();
                case DataProviderType.iAnywhereTemplateDB:
                    return "模版数据库";
            }
            return null;

        }

        /// <summary>
        /// 该方法执行一个SQL语句
        /// </summary>
        /// <param name="sql">要执行的sql语句</param>
        /// <returns>受影响的行数</returns>
        public int ExecuteNonQuery(string sql, params DbParameter[] parameters)
        {

            try
            {
                // cmd.ExecuteNonQuery reports affected rows; for statements without a row count,
                // such as DDL on SQL Server, it also returns -1.
                int returnValue = -1;
                using (DbConnection conn = GetConnect())
                {
                    //保证连接是打开状态
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    using (DbCommand cmd = provider.CreateCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = sql;
                        // An empty params array adds nothing. An explicit null array makes Count()
                        // throw ArgumentNullException, which goes through the same catch below.
                        if (parameters.Count() > 0)
                        {
                            cmd.Parameters.AddRange(parameters);
                        }
                        // CorrectFormat runs after text, connection and parameters are set, so it
                        // sees the finished command.
                        provider.CorrectFormat(cmd);
                        returnValue = cmd.ExecuteNonQuery();
                    }
                }
                return returnValue;
            }
            catch (Exception sqlex)
            {
                // HandleException may translate the error. A returned exception is thrown in its
                // place; otherwise throw; rethrows the original with its stack trace intact.
                var ex = DataProvider.HandleException(sqlex);
                if (ex != null)
                {
                    throw ex;
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 只在该事务中执行一条返回第一行第一列的SQL语句。
        /// </summary>
        /// <param name="sql">实现数据库操作的SQL语句</param>
        /// <returns>返回操作后的结果集中的第一行第一列，如果结果集为空，返回null</returns>
        public object ExecuteScalar(string sql, params DbParameter[] parameters)
        {

            try
            {
                using (DbConnection conn = GetConnect())
                {
                    //保证连接是打开状态
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    using (DbCommand cmd = provider.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        cmd.Connection = conn;
                        if (parameters.Count() > 0)
                        {
                            cmd.Parameters.AddRange(parameters);
                        }
                        provider.CorrectFormat(cmd);
                        // Returns null when the result set is empty and DBNull.Value when the
                        // first cell holds a database null; callers must handle both.
                        return cmd.ExecuteScalar();
                    }

                }
            }
            catch (Exception sqlex)
            {
                var ex = DataProvider.HandleException(sqlex);
                if (ex != null)
                {
                    throw ex;
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 只在该事务中执行一查询的SQL语句,返回存储于数据集DataTable中的结果集。
        /// </summary>
        /// <param name="sql">实现数据库操作的SQL语句</param>
        /// <returns>返回DataTable 类型，在Visual Studio 2005开发环境中，DataTable类型为强类型</returns>
        public DataTable ExecuteDataTable(string sql)
        {
            try
            {
                using (DbConnection conn = GetConnect())
                {
                    //保证连接是打开状态
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    // The adapter is built from connStr and the SQL text; no parameters can be
                    // passed, so any values must already be written into sql.
                    using (DataAdapter dbDataAdapter = provider.CreateDataAdapter(connStr, sql))
                    {
                        DataSet dataSet = new DataSet();
                        dbDataAdapter.Fill(dataSet);
                        // Only the first result table is returned; further result sets are
                        // discarded, and a statement producing none yields null.
                        if (dataSet.Tables.Count > 0)
                        {
                            return dataSet.Tables[0];
                        }
                        return null;
                    }
                }
            }
            catch (Exception sqlex)
            {
                var ex = DataProvider.HandleException(sqlex);
                if (ex != null)
                {
                    throw ex;
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 只在该事务中执行一查询的SQL语句,返回存储于IDataReader对象中的结果集。
        /// </summary>
        /// <param name="sql">实现数据库操作的SQL语句</param>
        /// <returns> 返回IDataReader 类型</returns>
        public IDataReader ExecuteReader(string sql, params DbParameter[] parameters)
        {
            DbConnection conn = null;
            try
            {
                conn = GetConnect();
                // The returned reader owns this connection, so it is not handed to later calls.
                this.connect = null;
                //保证连接是打开状态
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                using (DbCommand cmd = provider.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Connection = conn;
                    if (parameters.Count() > 0)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    provider.CorrectFormat(cmd);
                    // CloseConnection makes closing or disposing the reader close the connection,
                    // so the caller must dispose the reader to release it.
                    return cmd.ExecuteReader(CommandBehavior.CloseConnection);
                }
            }
            catch (Exception sqlex)
            {
                // No reader was returned to close the connection, so it is closed here.
                if (conn != null)
                {
                    conn.Close();
                }
                var ex = DataProvider.HandleException(sqlex);
                if (ex != null)
                {
                    throw ex;
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 只在该事务中执行一查询的SQL语句,返回存储于datasest中的结果集。
        /// </summary>
        /// <param name="sql">实现数据库操作的SQL语句</param>
        /// <returns>返回DataSet 类型，在Visual Studio 2005开发环境中，DataSet类型为强类型</returns>
        public DataSet ExecuteDataSet(string sql)
        {
            try
            {
                using (DbConnection conn = GetConnect())
                {
                    //保证连接是打开状态
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    using (DbCommand cmd = provider.CreateCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = sql;
                        // Here the adapter wraps the command already bound to the open connection,
                        // and each result set of the batch becomes its own table in the returned
                        // DataSet.
                        DataAdapter dataAdapter = provider.CreateDataAdapter(cmd);
                        DataSet myDataSet = new DataSet();
                        dataAdapter.Fill(myDataSet);
                        return myDataSet;

                    }
                }


            }
            catch (Exception sqlex)
            {
                var ex = DataProvider.HandleException(sqlex);
                if (ex != null)
                {
                    throw ex;
                }
                else
                {
                    throw;
                }
            }
        }

    }
}
