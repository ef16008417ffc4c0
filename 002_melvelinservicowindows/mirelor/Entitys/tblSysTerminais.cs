/*
 * Reads rows of the tblSysTerminais table, filtered by an object of the same class. Each field set
 * in the filter adds one AND condition with its own SQL parameter. Each returned row becomes a new
 * instance, with database NULLs kept as null. The connection comes from DatabaseFactory for the
 * given server name and is disposed when the method returns.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace mirelor.Entitys
{
    /// <summary>
    /// Terminal (máquina, pelo HD) registrado para uma empresa, com a sua situação.
    /// </summary>
    public class tblSysTerminais
    {
        /// <summary>
        /// Kept in the Status column as its integer value.
        /// </summary>
        public enum StatusTerminal
        {
            Registrado = 0,
            AtivoRegistrado = 1
        }

        public String HD { get; set; }
        public int? ID_Empresa { get; set; }
        public StatusTerminal? Status { get; set; }

        /// <summary>
        /// Os terminais iguais ao filtro nos campos que ele preenche.
        /// </summary>
        public static List<tblSysTerminais> FindByEntity(tblSysTerminais filtro, String serverName)
        {
            using (SqlConnection con = DatabaseFactory.GetConnection(serverName))
            {
                SqlCommand com = con.CreateCommand();
                List<String> condicoes = new List<String>();
                // A null field adds no condition, so this filter cannot select rows whose column
                // is NULL; filtro itself must not be null.
                if (filtro.HD != null)
                {
                    condicoes.Add("HD = @HD");
                    com.Parameters.AddWithValue("@HD", filtro.HD);
                }
                if (filtro.ID_Empresa.HasValue)
                {
                    condicoes.Add("ID_Empresa = @ID_Empresa");
                    com.Parameters.AddWithValue("@ID_Empresa", filtro.ID_Empresa.Value);
                }
                if (filtro.Status.HasValue)
                {
                    condicoes.Add("Status = @Status");
                    com.Parameters.AddWithValue("@Status", (int)filtro.Status.Value);
                }
                // With no field set, the WHERE clause is left out and every terminal is returned.
                // With HD and Status set, the query ends in "WHERE HD = @HD AND Status = @Status".
                com.CommandText = "SELECT HD, ID_Empresa, Status FROM tblSysTerminais" + (condicoes.Count > 0 ? " WHERE " + String.Join(" AND ", condicoes) : "");

                List<tblSysTerminais> terminais = new List<tblSysTerminais>();
                using (SqlDataReader leitor = com.ExecuteReader())
                {
                    while (leitor.Read())
                    {
                        // The reads by position 0, 1 and 2 depend on the column order in the
                        // SELECT above.
                        terminais.Add(new tblSysTerminais
                        {
                            HD = leitor.IsDBNull(0) ? null : leitor.GetString(0),
                            ID_Empresa = leitor.IsDBNull(1) ? (int?)null : leitor.GetInt32(1),
                            Status = leitor.IsDBNull(2) ? (StatusTerminal?)null : (StatusTerminal)leitor.GetInt32(2)
                        });
                    }
                }
                return terminais;
            }
        }
    }
}
