// Substituto do SQL Server (stand-in): monta o fluxo de tokens TDS de uma resposta (MS-TDS 2.2.7).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace sqlserver
{
    internal class Resposta
    {
        public const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        public const ushort DoneMais = 0x01, DoneErro = 0x02, DoneContagem = 0x10, DoneAtencao = 0x20;

        /// <summary>SQL_Latin1_General_CP1_CI_AS.</summary>
        public static readonly byte[] Colacao = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly MemoryStream buffer = new MemoryStream();

        public byte[] Bytes
        {
            get { return buffer.ToArray(); }
        }

        #region Tipos básicos

        public void Byte(int valor)
        {
            buffer.WriteByte((byte)valor);
        }

        public void Escreve(byte[] valor)
        {
            buffer.Write(valor, 0, valor.Length);
        }

        public void UShort(int valor)
        {
            Escreve(BitConverter.GetBytes((ushort)valor));
        }

        public void Int(int valor)
        {
            Escreve(BitConverter.GetBytes(valor));
        }

        public void Long(long valor)
        {
            Escreve(BitConverter.GetBytes(valor));
        }

        public void BVarChar(String texto)
        {
            Byte(texto.Length);
            Escreve(Encoding.Unicode.GetBytes(texto));
        }

        public void UsVarChar(String texto)
        {
            UShort(texto.Length);
            Escreve(Encoding.Unicode.GetBytes(texto));
        }

        public void BVarByte(byte[] valor)
        {
            Byte(valor.Length);
            Escreve(valor);
        }

        /// <summary>Token com USHORT de tamanho: o corpo é escrito à parte e medido.</summary>
        private void TokenComTamanho(byte token, Action<Resposta> corpo)
        {
            Resposta parte = new Resposta();
            corpo(parte);
            byte[] dados = parte.Bytes;
            Byte(token);
            UShort(dados.Length);
            Escreve(dados);
        }

        #endregion

        #region Tokens

        public void EnvChange(int tipo, String novo, String antigo)
        {
            TokenComTamanho(0xE3, p => { p.Byte(tipo); p.BVarChar(novo); p.BVarChar(antigo); });
        }

        public void EnvChange(int tipo, byte[] novo, byte[] antigo)
        {
            TokenComTamanho(0xE3, p => { p.Byte(tipo); p.BVarByte(novo); p.BVarByte(antigo); });
        }

        public void LoginAck()
        {
            TokenComTamanho(0xAD, p =>
            {
                p.Byte(1);                                  // SQL_TSQL
                p.Escreve(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
                p.BVarChar("sqlserver (SQLite)");
                p.Escreve(new byte[] { 15, 0, 0x07, 0xD0 }); // 15.0.2000
            });
        }

        public void Erro(int numero, int classe, String mensagem)
        {
            TokenComTamanho(0xAA, p =>
            {
                p.Int(numero);
                p.Byte(1);
                p.Byte(classe);
                p.UsVarChar(mensagem);
                p.BVarChar("sqlserver");
                p.BVarChar("");
                p.Int(1);
            });
        }

        public void Fim(byte token, ushort status, ushort comando, long linhas)
        {
            Byte(token);
            UShort(status);
            UShort(comando);
            Long(linhas);
        }

        public void ReturnStatus(int valor)
        {
            Byte(0x79);
            Int(valor);
        }

        #endregion

        #region Resultados

        private enum Tipo { Inteiro, Decimal, Texto }

        /// <summary>
        /// COLMETADATA e um ROW por linha. O tipo de cada coluna sai dos valores (inteiro como int, ou
        /// bigint se não couber; texto como nvarchar); sem valores, do tipo .NET da coluna.
        /// </summary>
        public void Resultado(String[] nomes, Type[] tiposColuna, List<object[]> linhas)
        {
            int n = nomes.Length;
            Tipo[] tipos = new Tipo[n];
            int[] tamanhos = new int[n];
            for (int i = 0; i < n; i++)
            {
                Tipo? tipo = null;
                foreach (object[] linha in linhas)
                {
                    if (linha[i] == null)
                        continue;
                    Tipo atual = Classifica(linha[i].GetType());
                    tipo = tipo == null || tipo == atual ? atual : Combina(tipo.Value, atual);
                }
                tipos[i] = tipo ?? Classifica(tiposColuna[i]);
                foreach (object[] linha in linhas)
                    tamanhos[i] = Math.Max(tamanhos[i], Tamanho(tipos[i], linha[i]));
            }

            Byte(0x81);
            UShort(n);
            for (int i = 0; i < n; i++)
            {
                // UserType is always 0 and the only flag is nullable, while SQL Server also flags,
                // for example, identity and updatable columns.
                Int(0);
                UShort(0x0001); // anulável
                switch (tipos[i])
                {
                    case Tipo.Inteiro: Byte(0x26); Byte(tamanhos[i]); break;
                    // Precision is always 38 and the scale is the largest scale among the values,
                    // not the column's declared precision and scale as SQL Server sends them.
                    case Tipo.Decimal: Byte(0x6A); Byte(17); Byte(38); Byte(tamanhos[i]); break;
                    // The length is never the declared one: nvarchar(max) once a value passes 4000
                    // characters, otherwise 8000 bytes, even for an empty column.
                    default: Byte(0xE7); UShort(tamanhos[i] > 4000 ? 0xFFFF : 8000); Escreve(Colacao); break;
                }
                BVarChar(nomes[i].Length > 128 ? nomes[i].Substring(0, 128) : nomes[i]);
            }

            foreach (object[] linha in linhas)
            {
                Byte(0xD1);
                for (int i = 0; i < n; i++)
                    Valor(tipos[i], tamanhos[i], linha[i]);
            }
        }

        private static Tipo Classifica(Type tipo)
        {
            switch (Type.GetTypeCode(tipo))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: return Tipo.Inteiro;
                case TypeCode.Decimal: return Tipo.Decimal;
                default: return Tipo.Texto;
            }
        }

        /// <summary>Valores de tipos diferentes na mesma coluna: o tipo numérico mais largo, ou texto.</summary>
        private static Tipo Combina(Tipo a, Tipo b)
        {
            if (a == Tipo.Texto || b == Tipo.Texto)
                return Tipo.Texto;
            return a == Tipo.Decimal || b == Tipo.Decimal ? Tipo.Decimal : Tipo.Inteiro;
        }

        /// <summary>Inteiro: bytes (4 ou 8); decimal: escala; texto: caracteres.</summary>
        private static int Tamanho(Tipo tipo, object valor)
        {
            switch (tipo)
            {
                case Tipo.Inteiro:
                    long v = valor == null ? 0 : Convert.ToInt64(valor);
                    return v < int.MinValue || v > int.MaxValue ? 8 : 4;
                case Tipo.Decimal:
                    return valor == null ? 0 : (decimal.GetBits(Convert.ToDecimal(valor))[3] >> 16) & 0xFF;
                default:
                    return valor == null ? 0 : Texto(valor).Length;
            }
        }

        private static String Texto(object valor)
        {
            return Convert.ToString(valor, System.Globalization.CultureInfo.InvariantCulture);
        }

        private void Valor(Tipo tipo, int tamanho, object valor)
        {
            if (valor == null)
            {
                if (tipo != Tipo.Texto)
                    Byte(0);
                else if (tamanho > 4000)
                    Long(-1);
                else
                    UShort(0xFFFF);
                return;
            }
            switch (tipo)
            {
                case Tipo.Inteiro:
                    Byte(tamanho);
                    if (tamanho == 4) Int(Convert.ToInt32(valor)); else Long(Convert.ToInt64(valor));
                    break;
                case Tipo.Decimal:
                    decimal d = Convert.ToDecimal(valor);
                    int[] partes = decimal.GetBits(d);
                    int escala = (partes[3] >> 16) & 0xFF;
                    decimal mantissa = new decimal(partes[0], partes[1], partes[2], false, 0);
                    for (; escala < tamanho; escala++)
                        mantissa *= 10;
                    partes = decimal.GetBits(mantissa);
                    Byte(17);
                    Byte(d < 0 ? 0 : 1);
                    Int(partes[0]); Int(partes[1]); Int(partes[2]); Int(0);
                    break;
                default:
                    byte[] bytes = Encoding.Unicode.GetBytes(Texto(valor));
                    if (tamanho > 4000)
                    {
                        Long(bytes.Length);
                        if (bytes.Length > 0)
                        {
                            Int(bytes.Length);
                            Escreve(bytes);
                        }
                        Int(0);
                    }
                    else
                    {
                        UShort(bytes.Length);
                        Escreve(bytes);
                    }
                    break;
            }
        }

        #endregion
    }
}
