/*
 * Row of six string fields and two decimal fields; the competencia bounds stay text.
 */
namespace melvelin.ferramentas.integracao.ncm.Classes
{
    class NaturezaPISCOFINS
    {
        public string NO_CST { get; set; }
        public string CD_Natureza { get; set; }
        public string DS_Natureza { get; set; }
        public string NO_NCM { get; set; }
        /// <summary>
        /// Unlike the other fields, PC_PIS and PC_COFINS are decimal, so they read 0 rather than
        /// null when never set.
        /// </summary>
        public decimal PC_PIS { get; set; }
        public decimal PC_COFINS { get; set; }
        public string NO_Competencia_inicio { get; set; }
        public string NO_Competencia_fim { get; set; }
    }
}
