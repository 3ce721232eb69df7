/*
 * Converts each DataTable row into a new T by copying every column whose name matches a public
 * property of T. Each value is converted to the property type, or to its underlying type for
 * nullables. A DBNull column leaves that property at its default. A failed conversion or set is
 * rethrown as an InvalidCastException that names the column and the type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Reflection;

namespace System.Data
{
    public static class DataTableExtension 
    {
        public static List<T> ToList<T>(this DataTable dt) where T: new()
        {
            List<T> retValue = new List<T>();
            // Properties without a matching column are never touched, and columns without a
            // matching property are ignored.
            List<PropertyInfo> validProperties = typeof(T).GetProperties().Where(x => dt.Columns.Contains(x.Name)).ToList();
            foreach(DataRow dr in dt.Rows)
            {
                // Boxed once, so the setters below also fill a value-type row before it is added.
                object info = default(T) == null? new T(): default(T);
                var propertyInfos = info.GetType().GetProperties();
                foreach(var property in validProperties)
                {
                 
                    var drValue = dr[property.Name];
                    if(drValue!= DBNull.Value)
                    {
        
                        try
                        {
                        Type nuType=Nullable.GetUnderlyingType(property.PropertyType);
                        var propertyInfo = propertyInfos.First(x => x.Name == property.Name);
                        // For example, an Int64 cell holding 5 bound to an int? property converts
                        // to int 5, because ChangeType cannot target Nullable directly.
                        if (nuType == null) propertyInfo.SetValue(info,Convert.ChangeType(drValue, property.PropertyType), null);
                        else propertyInfo.SetValue(info, Convert.ChangeType(drValue, nuType), null);
                       
                        }
                        catch (Exception ex )
                        {
                            // The original exception is kept as the inner exception.
                            throw new InvalidCastException(String.Format("列 {0} 的值无法赋给 {1}.{0}。", property.Name, typeof(T).Name), ex);
                        }

                    }
                    
                }
                retValue.Add((T)info);
            }
            return retValue;
        }
    }
}
