using System;
using System.IO;

namespace fenletia
{
    public static class Parametros
    {
        private static String hd;

        /// <summary>
        /// Identificador desta máquina no lugar do número do disco (o machine-id do sistema, ou o nome
        /// da máquina sem ele), lido uma vez e guardado até ZeraCache.
        /// </summary>
        public static String HD
        {
            get
            {
                if (hd == null)
                    hd = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                return hd;
            }
        }

        public static void ZeraCache()
        {
            hd = null;
        }
    }
}
