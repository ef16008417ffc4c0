using System;
using System.Windows.Forms;

namespace lorvodor.utils.ExceptionUtil
{
    /// <summary>
    /// Apresentação de exceções ao usuário.
    /// </summary>
    public static class ExceptionUtil
    {
        /// <summary>
        /// Mostra a mensagem da exceção como erro, com a mensagem da exceção interna abaixo dela.
        /// </summary>
        public static void Show(Exception ex)
        {
            String mensagem = ex.Message;
            if (ex.InnerException != null)
                mensagem += Environment.NewLine + Environment.NewLine + ex.InnerException.Message;

            MessageBox.Show(mensagem, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
