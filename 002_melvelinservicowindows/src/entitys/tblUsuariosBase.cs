using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace melvelin.entitys.@base
{
    /// <summary>
    /// Usuário do sistema (tabela tblUsuarios). O nome é gravado cifrado (Password.Criptografar).
    /// </summary>
    public class tblUsuariosBase
    {
        public int ID { get; set; }
        public String NM_Usuario { get; set; }

        /// <summary>
        /// Os usuários com o nome dado, igual ou, com parcial, contido no nome gravado.
        /// </summary>
        public static List<tblUsuariosBase> FindByNM(String nome, Boolean parcial, String serverName)
        {
            using (SqlConnection con = mirelor.DatabaseFactory.GetConnection(serverName))
            {
                SqlCommand com = con.CreateCommand();
                com.CommandText = "SELECT ID, NM_Usuario FROM tblUsuarios WHERE NM_Usuario " + (parcial ? "LIKE" : "=") + " @NM_Usuario";
                com.Parameters.AddWithValue("@NM_Usuario", parcial ? "%" + nome + "%" : nome);

                List<tblUsuariosBase> usuarios = new List<tblUsuariosBase>();
                using (SqlDataReader leitor = com.ExecuteReader())
                {
                    while (leitor.Read())
                        usuarios.Add(new tblUsuariosBase { ID = leitor.GetInt32(0), NM_Usuario = leitor.GetString(1) });
                }
                return usuarios;
            }
        }
    }
}
