// Substituto do SQL Server (stand-in): traduz para o SQLite só o T-SQL que ele não entende, com o
// resultado que o SQL Server daria. LEN e GETDATE são funções registradas no SQLite (ServidorTds).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace sqlserver
{
    internal static class TradutorSql
    {
        private const RegexOptions Opcoes = RegexOptions.IgnoreCase;

        /// <summary>information_schema.COLUMNS, com o tamanho declarado das colunas de texto.</summary>
        private const String Colunas = "(SELECT m.name AS TABLE_NAME, p.name AS COLUMN_NAME, " +
            "CASE WHEN p.type LIKE '%CHAR(%' THEN CAST(substr(p.type, instr(p.type, '(') + 1) AS INTEGER) END AS CHARACTER_MAXIMUM_LENGTH " +
            "FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table')";

        /// <summary>Divide o lote nos ';' e traduz cada comando; ALTER COLUMN não muda nada no SQLite e é omitido.</summary>
        public static List<String> Traduz(String lote)
        {
            List<String> comandos = new List<String>();
            foreach (String parte in DivideNivelZero(lote, ";"))
            {
                String comando = parte.Trim();
                if (comando == "" || Regex.IsMatch(comando, @"^ALTER\s+TABLE\s+\S+\s+ALTER\s+COLUMN\b", Opcoes))
                    continue;
                comando = Regex.Replace(comando, @"^TRUNCATE\s+TABLE\b", "DELETE FROM", Opcoes);
                comando = Regex.Replace(comando, @"\bdbo\.", "", Opcoes);
                comando = Regex.Replace(comando, @"\bISNULL\s*\(", "IFNULL(", Opcoes);
                comando = Regex.Replace(comando, @"\binformation_schema\.COLUMNS\b", Colunas, Opcoes);
                comando = TraduzTop(comando);
                comandos.Add(TraduzUpdateFrom(comando));
            }
            return comandos;
        }

        /// <summary>SELECT TOP n ... vira SELECT ... LIMIT n, no fim do mesmo SELECT (antes do ')' que o fecha).</summary>
        private static String TraduzTop(String comando)
        {
            while (true)
            {
                String mascara = Mascara(comando);
                Match top = Regex.Matches(mascara, @"\bSELECT\s+(TOP\s*\(?\s*(\d+)\s*\)?\s)", Opcoes).Cast<Match>().LastOrDefault();
                if (top == null)
                    return comando;
                int fim = top.Index, nivel = 0;
                for (; fim < mascara.Length; fim++)
                {
                    if (mascara[fim] == '(')
                        nivel++;
                    else if (mascara[fim] == ')' && nivel-- == 0)
                        break;
                }
                comando = comando.Insert(fim, " LIMIT " + top.Groups[2].Value + " ").Remove(top.Groups[1].Index, top.Groups[1].Length);
            }
        }

        /// <summary>
        /// UPDATE alvo SET ... FROM tabela alias [INNER JOIN t2 a2 ON ...] [WHERE ...], em que alvo é a
        /// tabela ou o alias de um item do FROM, vira UPDATE tabela AS alias SET ... [FROM t2 a2] WHERE ...:
        /// no SQLite o alvo não se repete no FROM, os ON do primeiro item restante vão para o WHERE e as
        /// colunas do SET não levam o alias.
        /// </summary>
        private static String TraduzUpdateFrom(String comando)
        {
            String mascara = Mascara(comando);
            if (!Regex.IsMatch(mascara, @"^UPDATE\b", Opcoes))
                return comando;
            int set = PalavraNivelZero(mascara, "SET", 0);
            int from = set < 0 ? -1 : PalavraNivelZero(mascara, "FROM", set);
            if (from < 0)
                return comando;
            int where = PalavraNivelZero(mascara, "WHERE", from);
            int fimFrom = where < 0 ? comando.Length : where;

            String alvo = comando.Substring(6, set - 6).Trim();
            List<String[]> itens = DivideNivelZero(comando.Substring(from + 4, fimFrom - from - 4), @"\b(?:INNER\s+)?JOIN\b")
                .Select(item => DivideNivelZero(item, @"\bON\b").Select(p => p.Trim()).ToArray())
                .ToList();
            String[] itemAlvo = itens.FirstOrDefault(item =>
                item[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Where(p => !p.Equals("AS", StringComparison.OrdinalIgnoreCase))
                    .Any(nome => nome.Equals(alvo, StringComparison.OrdinalIgnoreCase)));
            if (itemAlvo == null)
                return comando;
            itens.Remove(itemAlvo);

            String[] nomes = itemAlvo[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            List<String> condicoes = new List<String>();
            if (where >= 0)
                condicoes.Add(comando.Substring(where + 5));
            String origem = "";
            for (int i = 0; i < itens.Count; i++)
            {
                origem += (i == 0 ? " FROM " : " INNER JOIN ") + itens[i][0] + (i > 0 && itens[i].Length > 1 ? " ON " + itens[i][1] : "");
                if (i == 0 && itens[i].Length > 1)
                    condicoes.Add(itens[i][1]);
            }
            if (itemAlvo.Length > 1)
                condicoes.Add(itemAlvo[1]);

            IEnumerable<String> atribuicoes = DivideNivelZero(comando.Substring(set + 3, from - set - 3), ",")
                .Select(a => Regex.Replace(a, @"^\s*[^\s=.]+\.", " "));
            return "UPDATE " + nomes[0] + " AS " + nomes[nomes.Length - 1] + " SET" + String.Join(",", atribuicoes) + origem
                + (condicoes.Count > 0 ? " WHERE " + String.Join(" AND ", condicoes.Select(c => "(" + c.Trim() + ")")) : "");
        }

        #region Análise

        /// <summary>
        /// O texto com o conteúdo de literais, identificadores entre [] ou "" e comentários apagado, do
        /// mesmo tamanho: as posições valem para o original.
        /// </summary>
        private static String Mascara(String texto)
        {
            char[] mascara = texto.ToCharArray();
            for (int i = 0; i < texto.Length; i++)
            {
                String fim = texto[i] == '\'' ? "'" : texto[i] == '[' ? "]" : texto[i] == '"' ? "\""
                    : String.CompareOrdinal(texto, i, "--", 0, 2) == 0 ? "\n" : String.CompareOrdinal(texto, i, "/*", 0, 2) == 0 ? "*/" : null;
                if (fim == null)
                    continue;
                bool comentario = fim == "\n" || fim == "*/";
                int j = texto.IndexOf(fim, i + 1, StringComparison.Ordinal);
                while (fim == "'" && j >= 0 && j + 1 < texto.Length && texto[j + 1] == '\'')
                    j = texto.IndexOf(fim, j + 2, StringComparison.Ordinal);
                if (j < 0)
                    j = texto.Length;
                for (int k = comentario ? i : i + 1; k < j + (comentario ? fim.Length : 0) && k < texto.Length; k++)
                    mascara[k] = comentario ? ' ' : '_';
                i = j + fim.Length - 1;
            }
            return new String(mascara);
        }

        private static int[] Niveis(String mascara)
        {
            int[] niveis = new int[mascara.Length];
            for (int i = 0, nivel = 0; i < mascara.Length; i++)
            {
                if (mascara[i] == ')')
                    nivel--;
                niveis[i] = nivel;
                if (mascara[i] == '(')
                    nivel++;
            }
            return niveis;
        }

        private static int PalavraNivelZero(String mascara, String palavra, int desde)
        {
            int[] niveis = Niveis(mascara);
            Match m = Regex.Matches(mascara, @"\b" + palavra + @"\b", Opcoes).Cast<Match>().FirstOrDefault(x => x.Index >= desde && niveis[x.Index] == 0);
            return m == null ? -1 : m.Index;
        }

        /// <summary>Divide o texto onde o padrão aparece fora de parênteses e de literais.</summary>
        private static List<String> DivideNivelZero(String texto, String padrao)
        {
            String mascara = Mascara(texto);
            int[] niveis = Niveis(mascara);
            List<String> partes = new List<String>();
            int inicio = 0;
            foreach (Match m in Regex.Matches(mascara, padrao, Opcoes))
            {
                if (niveis[m.Index] != 0)
                    continue;
                partes.Add(texto.Substring(inicio, m.Index - inicio));
                inicio = m.Index + m.Length;
            }
            partes.Add(texto.Substring(inicio));
            return partes;
        }

        #endregion
    }
}
