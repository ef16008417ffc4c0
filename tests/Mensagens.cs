using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace melvelin.Tests
{
    /// <summary>
    /// Fecha as caixas de mensagem que o código testado abre (são modais) e guarda o texto de cada
    /// uma. Criado na thread do teste: o timer roda dentro do laço modal da própria caixa.
    /// </summary>
    internal sealed class Mensagens : IDisposable
    {
        public readonly List<String> Textos = new List<String>();

        /// <summary>Chamado para cada outro formulário modal aberto.</summary>
        public Action<Form> AoAbrirDialogo;

        private readonly Timer timer = new Timer { Interval = 100 };

        public Mensagens()
        {
            timer.Tick += (s, e) => Verifica();
            timer.Start();
        }

        private void Verifica()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    Textos.Add((String)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                    form.Close();
                }
                else if (form.Modal && AoAbrirDialogo != null)
                {
                    AoAbrirDialogo(form);
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
