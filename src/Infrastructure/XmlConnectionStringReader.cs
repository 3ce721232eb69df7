/*
 * Builds a SQL Server connection string from a small XML file. Read loads regedit.xml through
 * ConnStrFromXML and returns the builder's text, and turns any failure into one
 * InvalidOperationException. ConnStrFromXML first fixes the application name, multiple active
 * result sets and PersistSecurityInfo. It then copies the text of the SName, DBName, DBUser and
 * DBPass elements into server, database, user and password.
 */
using System;
using System.Data.Common;
using System.Xml;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace DentistRepository.Infrastructure
{
    /// <summary>
    /// 从XML文件读取连接字符串
    /// </summary>
    public class XmlConnectionStringReader : IConnectionStringReader
    {
        private DbConnectionStringBuilder ConnStrFromXML(string xmlpath)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.PersistSecurityInfo = true;
            builder.ApplicationName = "DentistEntityframeWork";
            builder.MultipleActiveResultSets = true;
            XmlDocument doc = new XmlDocument();
            // With no resolver set, references in the file to external DTDs or entities are not
            // fetched while loading.
            doc.XmlResolver = null;
            doc.Load(xmlpath);
            // Only top-level nodes are scanned, so values are read only when item is the document
            // element. A missing child element leaves that key out of the string, and a repeated
            // one overwrites the earlier value.
            foreach (XmlNode nodeParent in doc.ChildNodes)
            {
                if (nodeParent.Name == "item")
                {
                    foreach (XmlNode node in nodeParent.ChildNodes)
                    {
                        if (node.Name == "SName")
                        {
                            builder.DataSource = node.InnerText;
                        }
                        if (node.Name == "DBName")
                        {
                            builder.InitialCatalog = node.InnerText;
                        }
                        if (node.Name == "DBUser")
                        {
                            builder.UserID = node.InnerText;
                        }
                        if (node.Name == "DBPass")
                        {
                            builder.Password = node.InnerText;
                        }
                    }
                }
            }
            return builder;
        }




        public string Read()
        {
            #region 读取XML

            try
            {
                DbConnectionStringBuilder builderReg = ConnStrFromXML("regedit.xml");
                return builderReg.ToString();
            }
            catch (Exception)
            {
                // The caught exception is dropped, so a missing file and malformed XML both
                // surface only as this message.
                throw new InvalidOperationException("数据库配置文件不可用。");
            }

            #endregion
        }
    }

}
