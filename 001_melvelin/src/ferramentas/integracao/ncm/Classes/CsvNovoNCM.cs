/*
 * Holds oldNCM and oldDescricao beside newNCM and newDescricao, all plain strings.
 */
namespace melvelin.ferramentas.integracao.ncm.Classes
{
    class CsvNovoNCM
    {
        public string oldNCM { get; set; }
        public string oldDescricao { get; set; }
        public string newNCM { get; set; }
        public string newDescricao { get; set; }
    }
}
