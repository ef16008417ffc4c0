/*
 * Holds five string properties with no defaults or checks; DT_Inicio and DT_Fim stay unparsed
 * text.
 */
namespace melvelin.ferramentas.integracao.ncm.Classes
{
    class CodigosIPM
    {
        public string UF { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string DT_Inicio { get; set; }
        public string DT_Fim { get; set; }
    }
}
