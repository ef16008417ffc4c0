/*
 * Defines the serializable values passed through IMetodosRemotos: Empresa goes into
 * RegistraEmpresa and RemoveEmpresa, and retRetorno comes back with a success flag and a message.
 */
using System;

namespace melvelin.servicowindows.comum
{
    [Serializable]
    public class Empresa
    {
        public string EnderecoServidor { get; set; }

        public string NomeBanco { get; set; }

        public string Senha { get; set; }

        public int CodigoCadastroEmpresa { get; set; }

        public string NO_CNPJ { get; set; }

        public int ID_UsuarioSA { get; set; }

        /// <summary>
        /// Compares every property except ID_UsuarioSA, with strings compared by value, so two
        /// nulls match; this is an overload, so calls on a value typed as object reach
        /// object.Equals instead.
        /// </summary>
        public bool Equals(Empresa obj)
        {
            return
                (obj != null) &&
                (this.CodigoCadastroEmpresa == obj.CodigoCadastroEmpresa) &&
                (this.EnderecoServidor == obj.EnderecoServidor) &&
                (this.NomeBanco == obj.NomeBanco) &&
                (this.Senha == obj.Senha) &&
                (this.NO_CNPJ == obj.NO_CNPJ);
        }

        /// <summary>
        /// Joins NO_CNPJ, CodigoCadastroEmpresa, EnderecoServidor, NomeBanco and Senha with dots; a
        /// null string property throws here.
        /// </summary>
        public override string ToString()
        {
            return
                this.NO_CNPJ.ToString() + "." +
                this.CodigoCadastroEmpresa.ToString() + "." +
                this.EnderecoServidor.ToString() + "." +
                this.NomeBanco.ToString() + "." +
                this.Senha.ToString();
        }
    }

    [Serializable]
    public struct retRetorno
    {
        public bool Sucesso { get; set; }

        public string Mensagem { get; set; }
    }

    public interface IMetodosRemotos
    {
        retRetorno RegistraEmpresa(Empresa empresa);

        retRetorno RemoveEmpresa(Empresa empresa);
    }
}
