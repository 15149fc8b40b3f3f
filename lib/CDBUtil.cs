/*
 * Opens MySQL connections with fixed credentials and runs parameterized SQL on a connection the
 * caller passes in. List fills a DataTable from a query, and sqlExecute runs a statement and
 * returns the number of rows it affected.
 */
using System.Data;
using MySql.Data.MySqlClient;

namespace POSMySQL.POSControl
{
    public class CDBUtil
    {
        // The database user that run.sh creates
        private const string strUser = "pos";
        private const string strPassword = "pos";

        /// <summary>
        /// The connection comes back already open, and the caller must close it.
        /// </summary>
        public MySqlConnection EstablishConnection(string strServer, string strDB)
        {
            MySqlConnection conn = new MySqlConnection("Server=" + strServer + ";Database=" + strDB
                                                       + ";Uid=" + strUser + ";Pwd=" + strPassword);
            conn.Open();
            return conn;
        }

        public DataTable List(string strSQL, MySqlConnection conn, params MySqlParameter[] parameters)
        {
            DataTable dt = new DataTable();
            MySqlCommand cmd = new MySqlCommand(strSQL, conn);

            cmd.Parameters.AddRange(parameters);
            // Fill opens and closes the connection only when it was closed, so an open connection
            // stays open.
            new MySqlDataAdapter(cmd).Fill(dt);
            return dt;
        }

        public int sqlExecute(string strSQL, MySqlConnection conn, params MySqlParameter[] parameters)
        {
            MySqlCommand cmd = new MySqlCommand(strSQL, conn);

            cmd.Parameters.AddRange(parameters);
            return cmd.ExecuteNonQuery();
        }
    }
}
