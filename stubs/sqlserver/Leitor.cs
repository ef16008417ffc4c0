// Substituto do SQL Server (stand-in): lê os parâmetros de um pedido RPC (TYPE_INFO e valor, MS-TDS 2.2.5).
using System;
using System.IO;
using System.Text;

namespace sqlserver
{
    internal class Leitor
    {
        private readonly byte[] dados;
        private int posicao;

        public Leitor(byte[] dados, int posicao)
        {
            this.dados = dados;
            this.posicao = posicao;
        }

        public bool Fim
        {
            get { return posicao >= dados.Length; }
        }

        public int Byte()
        {
            return dados[posicao++];
        }

        public int UShort()
        {
            posicao += 2;
            return BitConverter.ToUInt16(dados, posicao - 2);
        }

        private byte[] Bytes(int tamanho)
        {
            byte[] parte = new byte[tamanho];
            Buffer.BlockCopy(dados, posicao, parte, 0, tamanho);
            posicao += tamanho;
            return parte;
        }

        public String Texto(int caracteres)
        {
            return Encoding.Unicode.GetString(Bytes(caracteres * 2));
        }

        /// <summary>
        /// TYPE_INFO e valor de um parâmetro, nos tipos que o SqlClient envia para os valores deste
        /// projeto: inteiros e nvarchar.
        /// </summary>
        public object Valor()
        {
            int tipo = Byte();
            switch (tipo)
            {
                case 0x26: // INTN
                {
                    Byte();
                    int tamanho = Byte();
                    if (tamanho == 0)
                        return null;
                    byte[] v = Bytes(tamanho);
                    switch (tamanho)
                    {
                        case 1: return (int)v[0];
                        case 2: return (int)BitConverter.ToInt16(v, 0);
                        case 4: return BitConverter.ToInt32(v, 0);
                        default: return BitConverter.ToInt64(v, 0);
                    }
                }
                case 0xE7: // NVARCHAR
                {
                    int maximo = UShort();
                    Bytes(5); // colação
                    byte[] v = maximo == 0xFFFF ? Plp() : Curto();
                    return v == null ? null : Encoding.Unicode.GetString(v);
                }
                default:
                    // SQL Server accepts any parameter type in an RPC; here decimal, date, binary
                    // and all other types reach this exception, and ExecutaRpc turns it into an
                    // error for the whole call.
                    throw new NotSupportedException("Tipo de parâmetro TDS não suportado: 0x" + tipo.ToString("X2"));
            }
        }

        private byte[] Curto()
        {
            int tamanho = UShort();
            return tamanho == 0xFFFF ? null : Bytes(tamanho);
        }

        /// <summary>PLP: tamanho total (ULONGLONG) e pedaços com tamanho (ULONG) até o pedaço vazio.</summary>
        private byte[] Plp()
        {
            if (BitConverter.ToUInt64(Bytes(8), 0) == ulong.MaxValue)
                return null;
            MemoryStream valor = new MemoryStream();
            for (int pedaco = BitConverter.ToInt32(Bytes(4), 0); pedaco > 0; pedaco = BitConverter.ToInt32(Bytes(4), 0))
                valor.Write(Bytes(pedaco), 0, pedaco);
            return valor.ToArray();
        }
    }
}
