/*
 * Pairs a Link string with a Codigo string; both stay null until assigned.
 */
namespace melvelin.ferramentas.integracao.ncm.Classes
{
    class CodigosLinks
    {
        public string Link { get; set; }
        public string Codigo { get; set; }
    }
}
