using System;
using System.Windows.Forms;

namespace lorvodor.utils
{
    /// <summary>
    /// Mensagens ao usuário.
    /// </summary>
    public static class Alerts
    {
        /// <summary>
        /// Mostra a mensagem com os botões e o ícone informados.
        /// </summary>
        public static DialogResult ShowMsg(String mensagem, MessageBoxButtons botoes, MessageBoxIcon icone)
        {
            return MessageBox.Show(mensagem, Application.ProductName, botoes, icone);
        }
    }
}
