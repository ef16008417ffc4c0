using melvelin.servicowindows.comum;
using System;

namespace melvelin.servicowindows.cliente
{
    /// <summary>
    /// Classe para auxiliara na configuração do cliente de RPC.
    /// </summary>
    public class ClienteRPC
    {
        /// <summary>
        /// Recupera a instancia de transmissão do RPC.
        /// </summary>
        /// <returns>Instancia Transmissor.</returns>
        public static Transmissor RecuperaRPCServidor()
        {
            // Activator.GetObject only builds a proxy and does not connect, so an unreachable
            // service shows up as a SocketException at the first remote call. The port and object
            // name must match what the service publishes on this machine.
            return (Transmissor)Activator.GetObject(typeof(Transmissor), "tcp://localhost:8022/ServicoADMWindows");
        }

    }
}
