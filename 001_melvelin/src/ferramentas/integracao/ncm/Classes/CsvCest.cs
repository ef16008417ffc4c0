/*
 * Row shape of six string columns; every value, CEST and NCM included, stays text with nothing
 * parsed or converted.
 */
namespace melvelin.ferramentas.integracao.ncm.Classes
{
    class CsvCest
    {
        public string CEST { get; set; }
        public string NCM { get; set; }
        public string Segmento_CEST { get; set; }
        public string Item { get; set; }
        public string Desc_CEST { get; set; }
        public string Anexo { get; set; }
    }
}
