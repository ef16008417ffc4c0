/*
 * Extends the old and new code pairing with a contador and a list of Produtos entries.
 */
using System.Collections.Generic;

namespace melvelin.ferramentas.integracao.ncm.Classes
{
    public class TableNewNCM
    {
        public string oldNCM { get; set; }
        public string oldDescricao { get; set; }
        /// <summary>
        /// Defaults to 0; nothing here keeps it equal to Produtos.Count.
        /// </summary>
        public int contador { get; set; }
        public string newNCM { get; set; }
        public string newDescricao { get; set; }

        /// <summary>
        /// Starts null, so the list must be created before items are added.
        /// </summary>
        public List<Produtos> Produtos { get; set; }
    }
}
