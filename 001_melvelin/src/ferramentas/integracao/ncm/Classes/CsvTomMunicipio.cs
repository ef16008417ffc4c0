/*
 * Links TOM and IBGE values with MunicipioTom, MunicipioIbge and UF, all plain strings with
 * nothing parsed.
 */
namespace melvelin.ferramentas.integracao.ncm.Classes
{
    class CsvTomMunicipio
    {
        public string TOM { get; set; }
        public string IBGE { get; set; }
        public string MunicipioTom { get; set; }
        public string MunicipioIbge { get; set; }
        public string UF { get; set; }
    }
}
