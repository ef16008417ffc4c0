/*
 * Checks that Gerente's register and remove calls return false when nothing answers them, and that
 * each call leaves exactly one text in Mensagens.Textos.
 */
using melvelin.servicowindows.cliente;
using System;
using Xunit;

namespace melvelin.Tests
{
    /// <summary>
    /// Cliente (003) sem o serviço escutando na porta 8022.
    /// </summary>
    [Collection("Banco")]
    public class ClienteTests
    {
        [Fact]
        public void RegistraEmpresa_SemServico_MostraErroERetornaFalse()
        {
            // Textos is read inside the using block, before mensagens is disposed.
            using (Mensagens mensagens = new Mensagens())
            {
                Assert.False(new Gerente().RegistraEmpresa("localhost,1", "loja", "senha", 1, "11222333000181"));
                Assert.Single(mensagens.Textos);
                // Beyond the count, the single text must also be non-empty.
                Assert.NotEmpty(mensagens.Textos[0]);
            }
        }

        [Fact]
        public void RemoveEmpresa_SemServico_MostraErroERetornaFalse()
        {
            using (Mensagens mensagens = new Mensagens())
            {
                Assert.False(new Gerente().RemoveEmpresa("localhost,1", "loja", "senha", 1, "11222333000181"));
                Assert.Single(mensagens.Textos);
            }
        }
    }
}
