/*
 * Builds OLE DB connection strings from a data source path, a database type, a security level and
 * optional credentials. getConnectionString joins four parts in a fixed order: provider, data
 * source, security and extended properties. Each part ends in a semicolon or is empty. Each part
 * switches on the type, so a type that a part does not handle adds an empty string; for SQLite
 * only "Data Source=path;" remains. The public properties change the fields, and the string is
 * rebuilt from them on every call.
 */
using System;

namespace SellaVia.DataBase
{
    public enum DataBaseTypes
    {
        /// <summary>
        /// Access2003 has the same value as ACCESS, so every switch treats the two as one case.
        /// </summary>
        ACCESS2007, ACCESS, EXCEL, SQLite, Access2003 = ACCESS
    };


    public enum DataBaseSecurityLevel
    {
        /// <summary>
        /// Lock and Password are aliases of STANDARD and TRUST, not separate levels.
        /// </summary>
        STANDARD, TRUST, Lock = STANDARD, Password = TRUST
    };


    public class DataBaseProperties
    {
        private DataBaseTypes type;
        private DataBaseSecurityLevel securityInfo;
        /// <summary>
        /// Set only by the four-argument constructor; when null, the password parts use an empty
        /// password.
        /// </summary>
        private UserInfo userinfo;
        private string dataSource;


        internal DataBaseProperties(string dataSource, DataBaseTypes type)
        {
            this.dataSource = dataSource;
            this.type = type;
            this.securityInfo = DataBaseSecurityLevel.STANDARD;
        }


        internal DataBaseProperties(string dataSource, DataBaseTypes type,
            DataBaseSecurityLevel securityInfo)
        {
            this.dataSource = dataSource;
            this.type = type;
            this.securityInfo = securityInfo;
        }

        internal DataBaseProperties(string dataSource, DataBaseTypes type,
            DataBaseSecurityLevel securityInfo, UserInfo userinfo)
        {
            this.dataSource = dataSource;
            this.type = type;
            this.securityInfo = securityInfo;
            this.userinfo = userinfo;
        }


        private string getProvider()
        {
            string s = "Provider=";

            switch (type)
            {
                case DataBaseTypes.ACCESS2007:
                    s+= "Microsoft.ACE.OLEDB.12.0;";
                    break;
                case DataBaseTypes.ACCESS:
                case DataBaseTypes.EXCEL:
                    s+= "Microsoft.Jet.OLEDB.4.0;";
                    break;
                default:
                    // SQLite and any other unlisted type get no provider part.
                    return ""; 
            }

            return s;
        }


        private string getDataSource()
        {
            string s = "Data Source=";

            s += dataSource + ";";

            return s;
        }

        private string getExtendedProperties()
        {

            switch (type)
            {
                case DataBaseTypes.EXCEL:
                   // For Excel files, HDR=Yes reads the first row as column names and IMEX=1 reads
                   // mixed-type columns as text.
                   return "Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1\";";                            
            }
            return "";
        }



        private string getSecurityInfo()
        {

            switch (type)
            {
                case DataBaseTypes.ACCESS2007:
                    switch (securityInfo)
                    {
                        case DataBaseSecurityLevel.STANDARD: return "Persist Security Info=False;";
                        case DataBaseSecurityLevel.TRUST:
                        // For ACCESS2007 any level other than STANDARD falls through to the
                        // password form.
                        default:
                            return "Jet OLEDB:Database Password=" + (userinfo == null ? "" : userinfo.Password)
                                +";";
                    }

                case DataBaseTypes.ACCESS:

                    switch (securityInfo)
                    {
                        case DataBaseSecurityLevel.STANDARD: return "User Id=admin;Password=;";
                        case DataBaseSecurityLevel.TRUST:
                            return "Jet OLEDB:Database Password=" + (userinfo == null ? "" : userinfo.Password)
                                + ";";
                        default: return "";
                    }


            }

            return "";

        }

        internal string getConnectionString()
        {
            // Example: EXCEL with "a.xls" gives Provider=Microsoft.Jet.OLEDB.4.0;Data
            // Source=a.xls; followed by the Excel extended properties, because the security part
            // is empty for Excel.
            return getProvider() + getDataSource() + getSecurityInfo() + getExtendedProperties();
        }

        public DataBaseTypes Type
        {
            get { return type; }
            set { type = value; }
        }

        public string DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        public DataBaseSecurityLevel SecurityInfo
        {
            get { return securityInfo; }
            set { securityInfo = value; }
        }
    }

    public class UserInfo
    {
        private string name;
        private string password;

        public UserInfo(string name, string password)
        {
            this.name = name;
            this.password = password;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

    }
}
