/*
 * Public holder of three strings, used as the item type of the Produtos list in TableNewNCM.
 */
namespace melvelin.ferramentas.integracao.ncm.Classes
{
    public class Produtos
    {
        public string NomeDoProduto { get; set; }
        public string CodigoDoProduto { get; set; }
        public string NovoNCM_Produto { get; set; }
    }
}
