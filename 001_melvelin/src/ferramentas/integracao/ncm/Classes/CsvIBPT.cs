/*
 * Row shape of eight string columns, Codigo through PC_IM, with no defaults.
 */
namespace melvelin.ferramentas.integracao.ncm.Classes
{
    class CsvIBPT
    {
        public string Codigo { get; set; }
        public string Excecao { get; set; }
        public string Tipo { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// PC_IF through PC_IM are strings, so any arithmetic on them needs parsing first.
        /// </summary>
        public string PC_IF { get; set; }
        public string PC_IFI { get; set; }
        public string PC_IE { get; set; }
        public string PC_IM { get; set; }
    }
}
