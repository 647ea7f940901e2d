using MySql.Data.MySqlClient;

namespace SIGA_Print
{
    /// <summary>
    /// One shared static connection and command for the whole process, so calls must not overlap.
    /// </summary>
    class conexion
    {
        static MySqlConnection con;
        static MySqlCommand comando;
        static string host;
        static string user;
        static string password;
        static string database;
        public static void crearConexion()
        {
            host = "localhost";
            user = "root";
            database = "calrazo";
            password = "<db-password>";

            // The values are joined without quoting, so a value holding a semicolon would break
            // the string.
            string MySQLConnectionString = "server=" + host + "; user=" + user + "; password=" + password + "; database=" + database;

            //creacion de conexion
            con = new MySqlConnection(MySQLConnectionString);
        }

        public static void desconectar()
        {
            con.Close();
        }

        public static void conectar()                                   //funcion simple sin dialogo
        {
            // The connection is built only on first use and reused afterwards.
            if(con == null)
            {
                crearConexion();
            }
            try
            {
                // If Open fails, resetear closes and opens again once; a second failure throws to
                // the caller.
                con.Open();                                                  //abre conexión
            }
            catch
            {
                resetear();
            }
            // A new command is made on every connect, dropping the parameters of the previous one.
            comando = new MySqlCommand();                           //crea comando
            comando.Connection = con;                                          //asigna a comando la conexión
        }

        /// <summary>
        /// Close on a closed connection does nothing, so this also works as a plain second attempt.
        /// </summary>
        public static void resetear()
        {
            con.Close();
            con.Open();
        }
        //SELECT
        public static MySqlDataReader consulta(string stConsulta)    //consulta sin parametros
        {
            // Parameters left from an earlier parameterized call are not cleared here.
            comando.CommandText = stConsulta;                               //texto del comando sql
            MySqlDataReader rs = comando.ExecuteReader();                   //ejecuta comando
            // The first row is already read, so callers read columns directly and must check
            // HasRows. The reader stays open and must be closed before the shared command runs
            // again.
            rs.Read();
            return rs;                                                      //retona resultado
        }

        public static MySqlDataReader consulta(string stConsulta, object [] parametros)    //se crea una consulta que tenga en parametros un array de objetos
        {
            int i = 0;
            comando.Parameters.Clear();
            comando.CommandText = stConsulta;
            foreach(object parametro in parametros)      //recorre el arreglo de parametros
            {
                i++;
                // The query must use the names param1, param2 and so on, in array order; an empty
                // array adds none.
                comando.Parameters.AddWithValue("param" + i.ToString(), parametro);                             //asigna parametro en base de su id
            }
            MySqlDataReader rs = comando.ExecuteReader();                   //ejecuta comando
            rs.Read();
            return rs;                                                      //retona resultado
        }

        //INSERT
        public static void insert(string stConsulta)                //insercion sin parametros
        {
            comando.CommandText = stConsulta;                               //texto del comando sql
            comando.ExecuteNonQuery();                                      //ejecuta comando       
        }

        public static int insert(string stConsulta, object[] parametros)    //se crea una insercion que tenga en parametros un array de objetos
        {
            int i = 0;
            comando.Parameters.Clear();
            comando.CommandText = stConsulta;
            foreach (object parametro in parametros)      //recorre el arreglo de parametros
            {
                i++;
                comando.Parameters.AddWithValue("param" + i.ToString(), parametro);             //asigna parametro en base de su id
            }
            // Returns the affected row count reported by the server.
            return comando.ExecuteNonQuery();                                      //ejecuta comando       
        }

    }
}
