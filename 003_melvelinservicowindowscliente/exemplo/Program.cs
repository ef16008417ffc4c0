using System;

namespace melvelin.servicowindows.cliente.exemplo
{
    /// <summary>
    /// Exemplo de uso do cliente: registra ou remove uma empresa no servidor de serviços do melvelin.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length != 6 || (args[0] != "registra" && args[0] != "remove"))
            {
                Console.WriteLine("Uso: melvelin.servicowindows.cliente.exemplo.exe registra|remove <servidor> <banco> <senha> <codigo empresa> <cnpj>");
                return 1;
            }

            Gerente gerente = new Gerente();
            bool sucesso = args[0] == "registra"
                ? gerente.RegistraEmpresa(args[1], args[2], args[3], int.Parse(args[4]), args[5])
                : gerente.RemoveEmpresa(args[1], args[2], args[3], int.Parse(args[4]), args[5]);

            Console.WriteLine(sucesso);
            return 0;
        }
    }
}
