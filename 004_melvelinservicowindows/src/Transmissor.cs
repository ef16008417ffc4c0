/*
 * Exposes one IMetodosRemotos object, stored statically by RegistraObjetoMetodos, to every
 * Transmissor instance, which is marshaled by reference.
 */
using melvelin.servicowindows.comum;

namespace melvelin.servicowindows
{
    public class Transmissor : System.MarshalByRefObject
    {
        private static IMetodosRemotos instancia;

        public IMetodosRemotos Instancia
        {
            get
            {
                // Null until RegistraObjetoMetodos runs.
                return instancia;
            }
        }

        public static void RegistraObjetoMetodos(IMetodosRemotos obj)
        {
            instancia = obj;
        }
    }
}
