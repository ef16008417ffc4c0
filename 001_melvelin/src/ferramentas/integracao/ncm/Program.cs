/*
 * Starts the NCM updater as a single instance. It stops with a message when another process of the
 * same name is already running; otherwise it opens frmAtualizadorFiscal, passing the last
 * non-empty command-line argument.
 */
using System;
using System.Windows.Forms;

namespace melvelin.ferramentas.integracao.ncm
{
    static class Program
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The process list by name includes this process itself, so a count above one means
            // another copy is already running.
            System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
            string processName = current.ProcessName;
            //Verifica se o processo está rodando
            if (System.Diagnostics.Process.GetProcessesByName(processName).Length > 1)
            {
                //Ja existe um processo rodando
                MessageBox.Show("O programa já está em execução!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            string param = string.Empty;
            // Later arguments overwrite earlier ones. If no argument is non-empty, param stays
            // empty.
            foreach (string item in args)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    param = item;
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The argument is passed as the last constructor parameter; the other five are null.
            Application.Run(new frmAtualizadorFiscal(null, null, null, null, null, param));
        }
    }
}
