/*
 * Shapes a last-update string plus a list of Nomenclatura entries, each carrying seven string
 * fields.
 */
using System.Collections.Generic;

namespace melvelin.ferramentas.integracao.ncm.Classes
{

    public class jsonNCM
    {
        public string Data_Ultima_Atualizacao_NCM { get; set; }
        /// <summary>
        /// Null until assigned, which differs from an empty list.
        /// </summary>
        public List<Nomenclatura> Nomenclaturas { get; set; }
    }

    /// <summary>
    /// Data_Inicio, Data_Fim and Ano_Ato stay strings, so nothing becomes a date or number here.
    /// </summary>
    public class Nomenclatura
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string Data_Inicio { get; set; }
        public string Data_Fim { get; set; }
        public string Tipo_Ato { get; set; }
        public string Numero_Ato { get; set; }
        public string Ano_Ato { get; set; }
    }


}
