/*
 * Public holder of five string settings, Endereco through Estado, each null until set and never
 * validated here.
 */
namespace melvelin.ferramentas.integracao.ncm.Classes
{
    public class Configuracao
    {
        public string Endereco { get; set; }
        public string Base { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
        public string Estado { get; set; }
    }
}
