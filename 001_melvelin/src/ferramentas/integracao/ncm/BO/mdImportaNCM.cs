/*
 * Imports fiscal reference tables into a SQL Server database: NCM, CEST, IBPT rates, PIS/COFINS
 * natures, IPM codes, city TOM codes and ICMS adjustment codes. Importacao picks a reader by type
 * code, and the reader copies the source from Path into a file in the application base directory
 * and parses it into a list. The matching Atualiza method then writes that list in one transaction
 * and returns a status message, or "" when the reader gave null. The static config must be filled
 * by PreencherConfiguracoes or GravarJSON before any call, because PreencheConnString builds the
 * instance connectionString from it and every database method reads that field. Readers report
 * their own errors in message boxes and return null or "", so failures reach the caller only
 * through the returned text.
 */
using melvelin.atualizador.fiscal.Classes;
using melvelin.ferramentas.integracao.ncm.Classes;
using melvelin.ferramentas.integracao.ncm.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace melvelin.ferramentas.integracao.ncm.BO
{
    /// <summary>
    /// Holds the instance field connectionString and the static config, so settings loaded through
    /// one instance are seen by every instance, while each instance must build its own connection
    /// string before touching the database.
    /// </summary>
    class mdImportaNCM
    {
        /// <summary>
        /// Shared by all instances. PreencherConfiguracoes and GravarJSON assign it, and
        /// PreencheConnString reads it without a null check, so it must be set before Importacao or
        /// RetornaTable runs.
        /// </summary>
        public static Configuracao config = null;
        /// <summary>
        /// BaseDirectory ends with a path separator, so the file name is appended directly and the
        /// settings file sits beside the executable.
        /// </summary>
        public static string configPath = AppDomain.CurrentDomain.BaseDirectory + @"ConfiguracaoAtualizadorFiscal.json";
        /// <summary>
        /// The integer values are what callers pass as TP_Importacao; Importacao compares the int
        /// against these casts, so renumbering a member changes which import a caller's number
        /// selects.
        /// </summary>
        public enum Tipos_Importacao
        {
            NCM = 0,
            CEST = 1,
            IBPT = 2,
            Nat_PISCOFINS = 3,
            IPM = 4,
            TOM = 5,
            ICMS = 6
        }
        /// <summary>
        /// Runs one import while the wait form is shown and returns the message from the update
        /// step. The result is "" when the reader returned null, because every Atualiza method
        /// returns "" for a null list. Path is a full source for NCM, CEST, IBPT and TOM, but a
        /// prefix for PIS/COFINS and IPM, and a directory ending in the UF code for ICMS. pUF is
        /// used only by the ICMS branch.
        /// </summary>
        public string Importacao(string Path, int TP_Importacao, string pUF = "")
        {
            DevExpress.XtraSplashScreen.SplashScreenManager.ShowDefaultWaitForm("Processando...", "Aguarde");
            String Linha = "";

            // Has to come before any branch, because each Atualiza method connects with the
            // connectionString built here; with config still null this line throws before the wait
            // form is closed.
            PreencheConnString();
            if (TP_Importacao == (int)Tipos_Importacao.NCM)
            {
                // Goes through BaixaArquivo and ConcatenaDescricoesNCM. A failed download or bad
                // JSON gives null, and AtualizaNCM then returns "" without touching the database.
                jsonNCM NCMs = RetornaJsonNCM(Path);
                Linha = AtualizaNCM(NCMs);
            }
            else if (TP_Importacao == (int)Tipos_Importacao.CEST)
            {
                // Each NCM cell that holds several codes on separate lines comes back as one row
                // per code, so the list can be longer than the CSV.
                var ListaCests = RetonaCsvCest(Path);
                Linha = AtualizaCEST(ListaCests);
            }
            else if (TP_Importacao == (int)Tipos_Importacao.IBPT)
            {
                var ListaIBPTs = RetonaCsvIBPT(Path);
                Linha = AtualizaIBPT(ListaIBPTs);
            }
            else if (TP_Importacao == (int)Tipos_Importacao.Nat_PISCOFINS)
            {
                // File names are appended straight to Path, so Path must end with a separator or a
                // URL slash. Each Codigo is the CST value later stored in NO_CST, and code "80"
                // triggers a range filter in RetornaTxtPisCofins.
                List<CodigosLinks> lstCodigos = new List<CodigosLinks>();
                lstCodigos.Add(new CodigosLinks { Codigo = "4", Link = Path + @"4-operacao-tributavel-monofasica-aliq-zero.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "5", Link = Path + @"5-operacao_tributavel_substituicao_tributaria.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "6", Link = Path + @"6-operacao_tributavel_aliq_zero.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "7", Link = Path + @"7-operacao_isenta_contribuicao.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "8", Link = Path + @"8-operacao_sem_incidencia_contribuicao.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "9", Link = Path + @"9-operacao_com_suspensao_contribicao.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "80", Link = Path + @"80-monofasica_aliq_unid.txt" });
                List<NaturezaPISCOFINS> ListaNaturezaPISCOFINS = new List<NaturezaPISCOFINS>();
                // All seven files are read before anything is written. One null result aborts the
                // whole import, so the table is never truncated with only part of the files
                // available.
                foreach (var item in lstCodigos)
                {
                    List<NaturezaPISCOFINS> lstNaturezaPISCOFINS = RetornaTxtPisCofins(item.Link, item.Codigo);
                    if (lstNaturezaPISCOFINS == null)
                    {
                        DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
                        return "Tabelas de Naturezas Pis/Cofins não atualizadas.";
                    }

                    ListaNaturezaPISCOFINS.AddRange(lstNaturezaPISCOFINS);
                }
                // The combined list from all seven files goes into a single transaction, so the
                // table holds either the full new set or the old one.
                Linha = AtualizaNaturezasPISCOFINS(ListaNaturezaPISCOFINS);
            }
            else if (TP_Importacao == (int)Tipos_Importacao.IPM)
            {
                // Each Codigo is a UF code stored with every row read from its file; the file
                // names are used exactly as written.
                List<CodigosLinks> lstCodigos = new List<CodigosLinks>();
                lstCodigos.Add(new CodigosLinks { Codigo = "AC", Link = Path + @"SPEDFISCAL_AC$COD_ITEM_IPM$2$1314.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "AL", Link = Path + @"SPEDFISCAL_AL$COD_ITEM_IPM$1$1484.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "BA", Link = Path + @"SPEDFISCAL_BA$COD_ITEM_IPM$3$991.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "ES", Link = Path + @"SPEDFISCAL_ES$COD_ITEM_IPM$1$555.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "MA", Link = Path + @"SPEDFISCAL_MA$COD_ITEM_IPM$1$1313.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "MG", Link = Path + @"SPEDFISCAL_MG$COD_ITEM_IPM$3$1312.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "PE", Link = Path + @"SPEDFISCAL_PE$COD_ITEM_IPM$1$1174.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "PI", Link = Path + @"SPEDFISCAL_PI$COD_ITEM_IPM$1$1463.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "PR", Link = Path + @"SPEDFISCAL_PR$COD_ITEM_IPM$3$1464.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "RJ", Link = Path + @"SPEDFISCAL_RJ$COD_ITEM_IPM$4$1034.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "RN", Link = Path + @"SPEDFISCAL_RN$COD_ITEM_IPM$4$617.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "RS", Link = Path + @"SPEDFISCAL_RS$COD_ITEM_IPM$1$715.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "SC", Link = Path + @"SPEDFISCAL_SC$COD_ITEM_IPM$4$249.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "SP", Link = Path + @"SPEDFISCAL_SP$COD_ITEM_IPM$4$246.txt" });
                lstCodigos.Add(new CodigosLinks { Codigo = "TO", Link = Path + @"SPEDFISCAL_TO$COD_ITEM_IPM$1$998.txt" });
                List<CodigosIPM> ListaCodigosIPM = new List<CodigosIPM>();
                // Same all-or-nothing pattern as the PIS/COFINS branch: any unreadable UF file
                // returns before AtualizaIPM truncates tblCodigosReg1400.
                foreach (var item in lstCodigos)
                {
                    List<CodigosIPM> lstCodigosIPM = RetornaTxtIPM(item.Link, item.Codigo);
                    if (lstCodigosIPM == null)
                    {
                        DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
                        return "Tabelas de IPM não atualizadas.";
                    }

                    ListaCodigosIPM.AddRange(lstCodigosIPM);
                }
                Linha = AtualizaIPM(ListaCodigosIPM);
            }
            else if (TP_Importacao == (int)Tipos_Importacao.TOM)
            {
                var CsvTom = RetonaCsvTomMunicipio(Path);
                Linha = AtualizaTomMunicipio(CsvTom);
            }
            else if (TP_Importacao == (int)Tipos_Importacao.ICMS)
            {
                // The object built from pUF supplies the list of file names for that state; each
                // Link is a file name that RetornaCodigosICMS joins to Path.
                var ICMS = new CodigosICMS(pUF);
                var lstCodigos = ICMS.CodigosLinks;

                // Unlike the other branches, each file is written in its own transaction, so files
                // already processed stay committed when a later one fails. With an empty list
                // Linha stays "" and that is what is returned.
                foreach (var item in lstCodigos)
                {
                    // A failed read gives null, AtualizaCodigosICMS turns that into "", and the
                    // check below stops the loop.
                    List<CodigosICMS> lstCodigosICMS = RetornaCodigosICMS(Path, item.Link);
                    Linha = AtualizaCodigosICMS(lstCodigosICMS);
                    // Compares against the literal success text of AtualizaCodigosICMS, so the two
                    // strings must be changed together or every run will stop after its first
                    // file.
                    if (Linha != "Códigos de Ajuste de ICMS atualizados com sucesso.")
                    {
                        DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
                        return Linha;
                    }
                }
            }

            // Reached by every branch that did not return early, including an unknown
            // TP_Importacao, which returns "".
            DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
            return Linha;
        }
        
        #region Métodos de atualização das tabelas.

        /// <summary>
        /// Replaces all of tblNCM with the full codes from the JSON. The insert fills only code
        /// prefixes and description, so rate columns written earlier by AtualizaIBPT are lost. That
        /// is why the success text asks for the IBPT import to be run again.
        /// </summary>
        private String AtualizaNCM(jsonNCM NCMs)
        {
            if (NCMs == null)
                return "";

            if (!ValidaConexao())
                return "Erro ao conectar ao banco de dados";

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                con.Open();
                // The command is enlisted in the transaction below; SqlCommand refuses to run on a
                // connection with an open local transaction unless its Transaction is set.
                SqlCommand com = con.CreateCommand();
                SqlTransaction trans = con.BeginTransaction();
                com.Connection = con;
                com.Transaction = trans;

                try
                {
                    // SQL Server rolls TRUNCATE back with the transaction, so a failure during the
                    // inserts restores the previous rows.
                    com.CommandText = " TRUNCATE TABLE tblNCM ";
                    com.ExecuteNonQuery();

                    String sql_NCM = " INSERT INTO tblNCM (NO_Capitulo, NO_Posicao, NO_Subposicao1, NO_Subposicao2, NO_Item, NO_NCM, DS_NCM) VALUES (@Capitulo, @Posicao, @Subposicao1, @Subposicao2, @Item, @NCM, @Descricao) ";
                    foreach (Nomenclatura NCM in NCMs.Nomenclaturas)
                    {
                        // Only full codes are inserted. The dotted form "0101.21.00" is 10
                        // characters, while chapter "01" and heading "0101" entries are shorter
                        // and are used only by ConcatenaDescricoesNCM.
                        if (NCM.Codigo.Length < 10)
                            continue;
                        else
                        {
                            //Limita o tamanho da descrição para salvar no banco.
                            NCM.Descricao = NCM.Descricao.Length > 1200 ? NCM.Descricao.Substring(0, 1200) : NCM.Descricao;
                            // Dots are stripped before slicing: "0101.21.00" becomes "01012100",
                            // giving Capitulo "01", Posicao "0101", Subposicao1 "01012",
                            // Subposicao2 "010121", Item "0101210" and NCM "01012100".
                            String NO_NCM = String.Join("", NCM.Codigo.Split('.'));
                            com.CommandText = sql_NCM;
                            // One command object is reused for every row, so the previous row's
                            // parameters must be removed before adding new ones with the same
                            // names.
                            com.Parameters.Clear();
                            com.Parameters.AddWithValue("@Capitulo", NO_NCM.Substring(0, 2));
                            com.Parameters.AddWithValue("@Posicao", NO_NCM.Substring(0, 4));
                            com.Parameters.AddWithValue("@Subposicao1", NO_NCM.Substring(0, 5));
                            com.Parameters.AddWithValue("@Subposicao2", NO_NCM.Substring(0, 6));
                            com.Parameters.AddWithValue("@Item", NO_NCM.Substring(0, 7));
                            com.Parameters.AddWithValue("@NCM", NO_NCM.Substring(0, 8));
                            com.Parameters.AddWithValue("@Descricao", NCM.Descricao);
                            com.ExecuteNonQuery();
                        }
                    }
                    trans.Commit();
                    return "NCM's atualizados com sucesso. É necessário que logo após a atualização dos NCM's sejam atualizadas novamente as tabelas de IBPT.";
                }
                catch (Exception ex)
                {
                    // Undoes the truncate and any inserts, then reports the exception text; the
                    // caller only gets the failure message.
                    trans.Rollback();
                    MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "Tabelas de NCM não atualizadas.";
                }
                finally
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Rebuilds tblCEST from the CSV rows and then sets NO_CEST on products in two passes,
        /// depending on how many tblCEST rows share the product's NCM. Everything runs in one
        /// transaction, so the products are never left pointing at a half-loaded table.
        /// </summary>
        private String AtualizaCEST(List<CsvCest> ListaCests)
        {
            if (ListaCests == null)
                return "";

            if (!ValidaConexao())
                return "Erro ao conectar ao banco de dados";

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                con.Open();
                SqlCommand com = con.CreateCommand();
                SqlTransaction trans = con.BeginTransaction();
                com.Connection = con;
                com.Transaction = trans;

                try
                {
                    com.CommandText = " TRUNCATE TABLE tblCEST ";
                    com.ExecuteNonQuery();

                    // The description limit is read from the table definition instead of being
                    // fixed in code. If the column is missing, ExecuteScalar yields null, ToString
                    // throws, and the whole import is rolled back.
                    com.CommandText = " SELECT CHARACTER_MAXIMUM_LENGTH FROM information_schema.COLUMNS WHERE TABLE_NAME = 'tblCEST' AND COLUMN_NAME = 'NM_DESCRICAO' ";
                    int MaxLength = int.Parse(com.ExecuteScalar().ToString());

                    String sql_Cest = " INSERT INTO tblCEST (NO_NCM, NO_CEST, NM_DESCRICAO) VALUES (@NCM, @CEST, @Descricao) ";
                    foreach (CsvCest Cest in ListaCests)
                    {
                        // Example with a column size of 500: a 620-character description is cut to
                        // its first 500 characters, while a 120-character one is kept whole.
                        Cest.Desc_CEST = Cest.Desc_CEST.Length > MaxLength ? Cest.Desc_CEST.Substring(0, MaxLength) : Cest.Desc_CEST;

                        // Both codes are stored without dots, for example CEST "01.001.00" as
                        // "0100100", so they can be compared with the dot-free NO_Codigo_NCM of
                        // Produtos.
                        String NotPointCest = String.Join("", Cest.CEST.Split('.'));
                        String NotPointNCM = String.Join("", Cest.NCM.Split('.'));
                        com.CommandText = sql_Cest;
                        com.Parameters.Clear();
                        com.Parameters.AddWithValue("@NCM", NotPointNCM);
                        com.Parameters.AddWithValue("@CEST", NotPointCest);
                        com.Parameters.AddWithValue("@Descricao", Cest.Desc_CEST);
                        com.ExecuteNonQuery();
                    }

                    // The two updates split products by the number of tblCEST rows whose NCM
                    // equals the product's NCM exactly. A product whose NCM has no exact row falls
                    // in neither set, and its NO_CEST is left as it was.
                    var sqlCest = new StringBuilder();
                    //Update Produtos com CEST caso encontre 1 unico CEST
                    sqlCest.Clear();
                    sqlCest.Append(" UPDATE Produtos ");
                    // This covers products whose exact NCM matches exactly one tblCEST row. The
                    // value is taken from the longest row whose NCM is a prefix of the product's
                    // NCM, which is that exact match. If none is found, '0' is written.
                    sqlCest.Append(" SET NO_CEST = ISNULL((SELECT TOP 1 NO_CEST FROM tblCEST C WHERE C.NO_NCM = SUBSTRING(P.NO_Codigo_NCM, 1, LEN(C.NO_NCM)) AND C.NO_NCM = SUBSTRING(P.NO_Codigo_NCM, 1, LEN(C.NO_NCM)) ORDER BY LEN(C.NO_NCM) DESC ),'0') ");
                    sqlCest.Append(" FROM Produtos P ");
                    // The inner join counts exact NCM matches per barcode; HAVING COUNT = 1 keeps
                    // only products with a single candidate CEST.
                    sqlCest.Append(" WHERE CódigoDeBarra IN (SELECT P.CódigoDeBarra FROM Produtos P INNER JOIN tblCEST C ON P.NO_Codigo_NCM = C.NO_NCM GROUP BY P.CódigoDeBarra HAVING COUNT(C.NO_CEST) = 1) ");
                    com.CommandText = sqlCest.ToString();
                    com.ExecuteNonQuery();

                    sqlCest.Clear();
                    sqlCest.Append(" UPDATE Produtos ");
                    // For products with several candidate rows, TOP 1 without ORDER BY takes one
                    // of the matching rows, and which one SQL Server returns is not fixed; 0 is
                    // written if none is found.
                    sqlCest.Append(" SET NO_CEST = ISNULL((SELECT TOP 1 NO_CEST FROM tblCEST C WHERE C.NO_NCM = P.NO_Codigo_NCM),0) ");
                    sqlCest.Append(" FROM Produtos P ");
                    sqlCest.Append(" WHERE CódigoDeBarra IN (SELECT P.CódigoDeBarra FROM Produtos P INNER JOIN tblCEST C ON P.NO_Codigo_NCM = C.NO_NCM GROUP BY P.CódigoDeBarra HAVING COUNT(C.NO_CEST) <> 1) ");
                    com.CommandText = sqlCest.ToString();
                    com.ExecuteNonQuery();

                    // The commit covers the truncate, the inserts and both product updates
                    // together.
                    trans.Commit();
                    return "CEST's atualizados com sucesso.";
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "Tabelas de CEST não atualizadas.";
                }
                finally
                {
                    con.Close();
                }
            }
        }
        
        /// <summary>
        /// Writes the IBPT rates onto rows already in tblNCM and then recomputes PC_IBPT on
        /// products. It inserts nothing, so codes missing from tblNCM are ignored, and the NCM
        /// import has to run first.
        /// </summary>
        private String AtualizaIBPT(List<CsvIBPT> ListaIBPTs)
        {
            if (ListaIBPTs == null)
                return "";

            if (!ValidaConexao())
                return "Erro ao conectar ao banco de dados";

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                con.Open();
                SqlCommand com = con.CreateCommand();
                SqlTransaction trans = con.BeginTransaction();
                com.Connection = con;
                com.Transaction = trans;

                try
                {
                    String sql_NCM = " UPDATE tblNCM SET PC_IF = @PC_IF, PC_IFI = @PC_IFI, PC_IE = @PC_IE, PC_IM = @PC_IM WHERE NO_NCM = @Codigo ";
                    foreach (CsvIBPT IBPT in ListaIBPTs)
                    {
                        // Only codes of at least 8 characters are sent, since NO_NCM holds the
                        // 8-digit code; shorter codes are skipped without an update.
                        if (IBPT.Codigo.Length < 8)
                            continue;
                        else
                        {
                            com.CommandText = sql_NCM;
                            com.Parameters.Clear();
                            // The rates are passed as the raw text from the file, so conversion to
                            // the column types happens on the server, and a value it cannot
                            // convert fails the whole import.
                            com.Parameters.AddWithValue("@PC_IF", IBPT.PC_IF);
                            com.Parameters.AddWithValue("@PC_IFI", IBPT.PC_IFI);
                            com.Parameters.AddWithValue("@PC_IE", IBPT.PC_IE);
                            com.Parameters.AddWithValue("@PC_IM", IBPT.PC_IM);
                            com.Parameters.AddWithValue("@Codigo", IBPT.Codigo);
                            com.ExecuteNonQuery();
                        }
                    }

                    //Update Produtos caso encontre o NCM
                    com.CommandText = " UPDATE P SET P.PC_IBPT = (CASE WHEN P.OrigemDoProduto IN (1,2,6,7) THEN PC_IE + N.PC_IFI ELSE PC_IE + N.PC_IF END) " +
                                      " FROM Produtos P INNER JOIN tblNCM N ON P.NO_Codigo_NCM = N.NO_NCM ";
                    // Example: with PC_IE 18, PC_IF 13 and PC_IFI 15, a product of origin 1 gets
                    // 33 and one of origin 0 gets 31. PC_IM is not included, and products whose
                    // NCM is not in tblNCM keep their old value.
                    com.ExecuteNonQuery();

                    trans.Commit();

                    return "IBPT's atualizados com sucesso.";
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "Tabelas de IBPT não atualizadas.";
                }
                finally
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Replaces all of tblPis_Cofins_Natureza with the rows from every CST file and stamps them
        /// with one new version number. The version is read, the columns are resized, the table is
        /// truncated and the rows are inserted, all inside one transaction.
        /// </summary>
        private String AtualizaNaturezasPISCOFINS(List<NaturezaPISCOFINS> ListaNaturezaPISCOFINS)
        {
            if (ListaNaturezaPISCOFINS == null)
                return "";

            if (!ValidaConexao())
                return "Erro ao conectar ao banco de dados";

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                con.Open();
                SqlCommand com = con.CreateCommand();
                SqlTransaction trans = con.BeginTransaction();
                com.Connection = con;
                com.Transaction = trans;

                try
                {

                    // Read before the truncate below, because once the table is empty MAX gives
                    // NULL and the version would restart at 1. Example: a previous highest version
                    // of 3 makes every new row version 4.
                    com.CommandText = " SELECT ISNULL(MAX(NO_Versao),0) + 1 AS Versao FROM tblPis_Cofins_Natureza ";
                    int NO_Versao = int.Parse(com.ExecuteScalar().ToString());

                    // Sets the column sizes on every run before inserting, so values up to these
                    // lengths fit; this DDL runs inside the same transaction as the data changes.
                    com.CommandText = " ALTER TABLE tblPis_Cofins_Natureza ALTER COLUMN NO_Competencia_inicio VARCHAR(8); ALTER TABLE tblPis_Cofins_Natureza ALTER COLUMN NO_Competencia_fim VARCHAR(8); ";
                    com.CommandText += " ALTER TABLE tblPis_Cofins_Natureza ALTER COLUMN DS_Natureza VARCHAR(550); ALTER TABLE tblPis_Cofins_Natureza ALTER COLUMN NO_NCM VARCHAR(550); ";
                    com.ExecuteNonQuery();

                    com.CommandText = " TRUNCATE TABLE tblPis_Cofins_Natureza ";
                    com.ExecuteNonQuery();

                    String sql_NaturezaPisCofins = " INSERT INTO tblPis_Cofins_Natureza ";
                    sql_NaturezaPisCofins += " (NO_CST, DS_Grupo, CD_Naturaza, DS_Natureza, NO_NCM, PC_PIS, PC_Cofins, NO_Competencia_inicio, NO_Competencia_fim, NO_Versao) ";
                    sql_NaturezaPisCofins += " VALUES ";
                    // DS_Grupo is always written as 'Geral'; all other values come from
                    // parameters.
                    sql_NaturezaPisCofins += " (@NO_CST, 'Geral', @CD_Natureza, @DS_Natureza, @NO_NCM, @PC_PIS, @PC_Cofins, @Competencia_inicio, @Competencia_fim, @NO_Versao) ";

                    foreach (NaturezaPISCOFINS NaturezaPisCofins in ListaNaturezaPISCOFINS)
                    {
                        com.CommandText = sql_NaturezaPisCofins;
                        com.Parameters.Clear();
                        // Null properties are stored as empty strings instead of NULL.
                        com.Parameters.AddWithValue("@NO_CST", (object)NaturezaPisCofins.NO_CST ?? "");
                        com.Parameters.AddWithValue("@CD_Natureza", (object)NaturezaPisCofins.CD_Natureza ?? "");
                        com.Parameters.AddWithValue("@DS_Natureza", (object)NaturezaPisCofins.DS_Natureza ?? "");
                        com.Parameters.AddWithValue("@NO_NCM", (object)NaturezaPisCofins.NO_NCM ?? "");
                        // The rates are formatted with two decimals and a dot regardless of the
                        // machine culture: 1.65 becomes "1.65" and 7.6 becomes "7.60".
                        com.Parameters.AddWithValue("@PC_PIS", NaturezaPisCofins.PC_PIS.ToString("0.00", CultureInfo.InvariantCulture));
                        com.Parameters.AddWithValue("@PC_Cofins", NaturezaPisCofins.PC_COFINS.ToString("0.00", CultureInfo.InvariantCulture));
                        com.Parameters.AddWithValue("@Competencia_inicio", (object)NaturezaPisCofins.NO_Competencia_inicio ?? "");
                        com.Parameters.AddWithValue("@Competencia_fim", (object)NaturezaPisCofins.NO_Competencia_fim ?? "");
                        // Every row of this run shares the single version number computed above.
                        com.Parameters.AddWithValue("@NO_Versao", NO_Versao);
                        com.ExecuteNonQuery();
                    }

                    trans.Commit();

                    return "Naturezas atualizadas com sucesso.";
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "Tabelas de Naturezas Pis/Cofins não atualizadas.";
                }
                finally
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Replaces tblCodigosReg1400 with the codes of all UF files in one transaction, so every
        /// UF's codes are replaced together.
        /// </summary>
        private String AtualizaIPM(List<CodigosIPM> ListaCodigosIPM)
        {
            if (ListaCodigosIPM == null)
                return "";

            if (!ValidaConexao())
                return "Erro ao conectar ao banco de dados";

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                con.Open();
                SqlCommand com = con.CreateCommand();
                SqlTransaction trans = con.BeginTransaction();
                com.Connection = con;
                com.Transaction = trans;

                try
                {

                    com.CommandText = " TRUNCATE TABLE tblCodigosReg1400 ";
                    com.ExecuteNonQuery();

                    var sql_CodigosReg1400 = @" 
                    INSERT INTO tblCodigosReg1400
                    (Codigo, Descricao, DT_Inicio, DT_Final, UF)
                    VALUES (@Codigo, @Descricao, @DT_Inicio, @DT_Final, @UF) ";

                    foreach (var CodigosIPM in ListaCodigosIPM)
                    {
                        com.CommandText = sql_CodigosReg1400;
                        com.Parameters.Clear();
                        com.Parameters.AddWithValue("@Codigo", (object)CodigosIPM.Codigo ?? "");
                        com.Parameters.AddWithValue("@Descricao", (object)CodigosIPM.Descricao ?? "");
                        // The dates arrive already reordered by RetornaTxtIPM; a missing end date
                        // is null and is stored as "".
                        com.Parameters.AddWithValue("@DT_Inicio", (object)CodigosIPM.DT_Inicio ?? "");
                        com.Parameters.AddWithValue("@DT_Final", (object)CodigosIPM.DT_Fim ?? "");
                        com.Parameters.AddWithValue("@UF", (object)CodigosIPM.UF ?? "");
                        com.ExecuteNonQuery();
                    }

                    trans.Commit();

                    return "IPM's atualizadas com sucesso.";
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "Tabelas de IPM não atualizadas.";
                }
                finally
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Adds ICMS adjustment codes for one file without clearing the table. A row is inserted
        /// only when no row exists with the same DS_UF and CD_Ajuste, so repeated imports never
        /// change the description or date of an existing code.
        /// </summary>
        private String AtualizaCodigosICMS(List<CodigosICMS> lstCodigosICMS)
        {
            if (lstCodigosICMS == null)
                return "";

            if (!ValidaConexao())
                return "Erro ao conectar ao banco de dados";

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                con.Open();
                SqlCommand com = con.CreateCommand();
                SqlTransaction trans = con.BeginTransaction();
                com.Connection = con;
                com.Transaction = trans;

                try
                {
                    // The CTE turns the parameters into a one-row set so that the NOT EXISTS check
                    // and the INSERT run as a single statement per code.
                    var sql_CodigosICMS = @" 
                    WITH ajuste AS (
                    SELECT 
	                    @DS_UF AS DS_UF, 
	                    @CD_Ajuste AS CD_Ajuste, 
	                    @DS_Ajuste AS DS_Ajuste, 
	                    @DT_Ajuste AS DT_Ajuste
                    )

                    INSERT INTO dbo.tblICMS_CD_ajustes (DS_UF, CD_Ajuste, DS_Ajuste, DT_Ajuste)
                    SELECT 
	                     a.DS_UF,
	                     a.CD_Ajuste,
	                     a.DS_Ajuste,
	                     a.DT_Ajuste
                    FROM ajuste a 
                    WHERE NOT EXISTS (SELECT 1 FROM dbo.tblICMS_CD_ajustes s WHERE s.DS_UF = a.DS_UF AND s.CD_Ajuste = a.CD_Ajuste)";

                    // Duplicate codes inside the same file are filtered too, because each earlier
                    // insert is already visible to the later checks within the transaction.
                    foreach (var CodigosICMS in lstCodigosICMS)
                    {
                        com.CommandText = sql_CodigosICMS;
                        com.Parameters.Clear();
                        com.Parameters.AddWithValue("@DS_UF", (object)CodigosICMS.DS_UF ?? "");
                        com.Parameters.AddWithValue("@CD_Ajuste", (object)CodigosICMS.CD_Ajuste ?? "");
                        com.Parameters.AddWithValue("@DS_Ajuste", (object)CodigosICMS.DS_Ajuste ?? "");
                        com.Parameters.AddWithValue("@DT_Ajuste", (object)CodigosICMS.DT_Ajuste ?? "");
                        com.ExecuteNonQuery();
                    }

                    trans.Commit();

                    return "Códigos de Ajuste de ICMS atualizados com sucesso.";
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "Códigos de Ajuste de ICMS não atualizados.";
                }
                finally
                {
                    con.Close();
                }
            }
        }
        #endregion

        #region Métodos para conexão com a base de dados.
        /// <summary>
        /// Tests the connection by opening and disposing one. Any exception, including an empty or
        /// malformed connectionString, gives false, and callers turn that into their connection
        /// error message.
        /// </summary>
        private Boolean ValidaConexao()
        {
            try
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                    con.Open();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Métodos de obtenção dos dados das tabelas.
        /// <summary>
        /// Copies UrlPath through WebClient.DownloadFile into the application base directory and
        /// returns the local path. On any error it shows a warning and returns "", which every
        /// reader checks before parsing.
        /// </summary>
        private String BaixaArquivo(String UrlPath, String Extensao)
        {
            try
            {
                // Extensao is really the local file name. Each table type uses a fixed name, so
                // every import overwrites the copy left by the previous one of that type.
                String TempFilePath = AppDomain.CurrentDomain.BaseDirectory + Extensao;
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(UrlPath, TempFilePath);
                }
                return TempFilePath;
            }
            catch (Exception)
            {
                MessageBox.Show("Não foi encontrado o arquivo no caminho indicado ou o link não retornou dados corretos.", "Manipulação do Arquivo.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return "";
            }
        }

        /// <summary>
        /// Returns the deserialized NCM list with each full code's description prefixed by its
        /// chapter and subposition texts. Any failure while reading, deserializing or concatenating
        /// is reported once and gives null.
        /// </summary>
        private jsonNCM RetornaJsonNCM(String Path)
        {
            try
            {
                String Extensao = @"/tabelaNCM.json";

                String TempFilePath = BaixaArquivo(Path, Extensao);
                if (TempFilePath == "")
                    return null;
                
                // This instance is replaced by the deserializer's result; the initial value
                // matters only if deserialization throws.
                jsonNCM NCMs = new jsonNCM();
                using (StreamReader r = new StreamReader(TempFilePath))
                {
                    string json = r.ReadToEnd();
                    NCMs = Newtonsoft.Json.JsonConvert.DeserializeObject<jsonNCM>(json);
                }

                // Must run on the complete list, because it looks up parent codes inside the same
                // Nomenclaturas collection.
                ConcatenaDescricoesNCM(ref NCMs);
                return NCMs;
            }
            catch (Exception)
            {
                MessageBox.Show("Ocorreu um erro ao desserializar o JSON.", "Manipulação do Arquivo.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }

        /// <summary>
        /// Prefixes each full 10-character code's description with its parents' descriptions. Only
        /// 10-character entries are changed and lookups only target 2- and 6-character codes, so
        /// every lookup still sees the parent's original text. Each List.Find scans the whole list,
        /// so the work grows with the square of the list size.
        /// </summary>
        private void ConcatenaDescricoesNCM(ref jsonNCM NCMs)
        {
            foreach (var NCM in NCMs.Nomenclaturas)
            {
                if (NCM.Codigo.Length < 10)
                    continue;
                else
                {
                    //Captura a descrição Capitulo
                    String codDesc1 = NCM.Codigo.Substring(0, 2);
                    // The chapter is the first two characters, for example "01" for "0101.21.00";
                    // a missing chapter contributes an empty string.
                    var NCMsDesC1 = NCMs.Nomenclaturas.Find(x => x.Codigo == codDesc1);
                    String d1 = NCMsDesC1 == null ? "" : NCMsDesC1.Descricao;
                    d1 = String.Join("", d1.Split('.'));

                    //Captura a descrição SubPosicao1
                    String codDesc2 = NCM.Codigo.Substring(0, 6);
                    var NCMsDesC2 = NCMs.Nomenclaturas.Find(x => x.Codigo == codDesc2);
                    String d2 = NCMsDesC2 == null ? "" : NCMsDesC2.Descricao;
                    // Colons are removed from the subposition text and dots from the chapter text
                    // before joining.
                    d2 = String.Join("", d2.Split(':'));

                    // Example: chapter text "Animais vivos" and subposition text "Cavalos" with
                    // item "Reprodutores de raça pura" give "Animais vivos Cavalos Reprodutores de
                    // raça pura". Missing parents leave extra spaces, and AtualizaNCM cuts the
                    // result to 1200 characters.
                    NCM.Descricao = d1 + " " + d2 + " " + NCM.Descricao;
                }
            }
        }

        /// <summary>
        /// Reads a comma-separated code-change list into old and new NCM pairs with their
        /// descriptions. Unlike the other readers it is public, and its warning asks for the link
        /// to be corrected.
        /// </summary>
        public List<CsvNovoNCM> RetornaCSVNovoNCM(String Path)
        {
            try
            {
                String Extensao = @"/tabelaCsvNovoNCM.csv";

                String TempFilePath = BaixaArquivo(Path, Extensao);
                if (TempFilePath == "")
                    return null;

                using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(TempFilePath))
                {
                    parser.SetDelimiters(new string[] { "," });
                    parser.HasFieldsEnclosedInQuotes = true; //Enable quotes

                    //Pula o header e a linha vazia
                    parser.ReadLine();
                    // Two lines are consumed before the data rows.
                    parser.ReadLine();

                    List<CsvNovoNCM> csv_AddNCMs = new List<CsvNovoNCM>();
                    while (!parser.EndOfData)
                    {
                        string[] fields = parser.ReadFields();
                        CsvNovoNCM NovoNCM = new CsvNovoNCM();
                        // Only columns 2, 4, 6 and 8 are read, with dots stripped from the codes,
                        // for example "0101.21.00" becomes "01012100". A row with fewer than nine
                        // fields throws, and the whole read returns null.
                        NovoNCM.oldNCM = String.Join("", fields[2].Split('.'));
                        NovoNCM.oldDescricao = fields[4];
                        NovoNCM.newNCM = String.Join("", fields[6].Split('.'));
                        NovoNCM.newDescricao = fields[8];
                        csv_AddNCMs.Add(NovoNCM);
                    }
                    return csv_AddNCMs;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Ocorreu um erro ao desserializar o CSV. Para prosseguir com a edição, o link precisa ser corrigido.", "Manipulação do Arquivo.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }

        /// <summary>
        /// Parses the CEST CSV into one entry per CEST and NCM pair. Three lines are consumed
        /// before the data rows, and any malformed row makes the whole read return null.
        /// </summary>
        private List<CsvCest> RetonaCsvCest(String Path)
        {
            try
            {
                String Extensao = @"/tabelaCEST.csv";

                String TempFilePath = BaixaArquivo(Path, Extensao);
                if (TempFilePath == "")
                    return null;

                using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(TempFilePath))
                {
                    parser.SetDelimiters(new string[] { "," });
                    parser.HasFieldsEnclosedInQuotes = true; //Enable quotes

                    //Pula o header e a linha vazia
                    parser.ReadLine();
                    parser.ReadLine();
                    parser.ReadLine();

                    List<CsvCest> csv_AddCests = new List<CsvCest>();
                    while (!parser.EndOfData)
                    {
                        string[] fields = parser.ReadFields();
                        CsvCest Cest = new CsvCest();
                        Cest.CEST = fields[0];
                        Cest.NCM = fields[1];
                        Cest.Segmento_CEST = fields[2];
                        Cest.Item = fields[3];
                        Cest.Desc_CEST = fields[4];
                        Cest.Anexo = fields[5];
                        // A quoted NCM cell can hold several codes on separate lines. For example
                        // "2201.10.00\n2202.10.00" yields two entries that share the same CEST,
                        // segment, item, description and annex, and empty lines are dropped.
                        if (Cest.NCM.Contains("\n"))
                        {
                            String[] fieldNCMS = Cest.NCM.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (var fieldNCM in fieldNCMS)
                            {
                                csv_AddCests.Add(new CsvCest { CEST = Cest.CEST, NCM = fieldNCM, Segmento_CEST = Cest.Segmento_CEST, Item = Cest.Item, Desc_CEST = Cest.Desc_CEST, Anexo = Cest.Anexo });
                            }
                        }
                        else
                        {
                            csv_AddCests.Add(Cest);
                        }
                    }
                    return csv_AddCests;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Ocorreu um erro ao desserializar o CSV.", "Manipulação do Arquivo.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }

        /// <summary>
        /// Parses the semicolon-separated IBPT file after one header line. The eight columns are
        /// kept as text and converted by the database in AtualizaIBPT.
        /// </summary>
        private List<CsvIBPT> RetonaCsvIBPT(String Path)
        {
            try
            {
                String Extensao = @"/tabelaIBPT.csv";

                String TempFilePath = BaixaArquivo(Path, Extensao);
                if(TempFilePath == "")
                    return null;

                using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(TempFilePath))
                {
                    parser.SetDelimiters(new string[] { ";" });
                    parser.HasFieldsEnclosedInQuotes = true; //Enable quotes

                    //Pula o header
                    parser.ReadLine();

                    List<CsvIBPT> csv_IBPT = new List<CsvIBPT>();
                    while (!parser.EndOfData)
                    {
                        string[] fields = parser.ReadFields();
                        CsvIBPT IBPT = new CsvIBPT();
                        IBPT.Codigo = fields[0];
                        IBPT.Excecao = fields[1];
                        IBPT.Tipo = fields[2];
                        IBPT.Descricao = fields[3];
                        IBPT.PC_IF = fields[4];
                        IBPT.PC_IFI = fields[5];
                        IBPT.PC_IE = fields[6];
                        IBPT.PC_IM = fields[7];
                        csv_IBPT.Add(IBPT);
                    }

                    return csv_IBPT;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Ocorreu um erro ao desserializar o CSV.", "Manipulação do Arquivo.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }
        
        /// <summary>
        /// Reads one pipe-separated nature file for the given CST. Path is the full link built in
        /// Importacao, and the local copy is named after the CST so each of the seven files gets
        /// its own name. Column 0 is the nature code, 1 the description, 2 and 3 the validity
        /// range, 4 the NCM, and 7 and 8 the rates when present.
        /// </summary>
        private List<NaturezaPISCOFINS> RetornaTxtPisCofins(String Path, String CST)
        {
            try
            {
                String Extensao = @"/ArquivosNatureza" + CST + ".txt";

                String TempFilePath = BaixaArquivo(Path, Extensao);
                if (TempFilePath == "")
                    return null;

                using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(TempFilePath))
                {
                    parser.SetDelimiters(new string[] { "|" });
                    parser.HasFieldsEnclosedInQuotes = false; //Disable quotes

                    //Pula o header
                    parser.ReadLine();

                    List<NaturezaPISCOFINS> lstNaturezaPisCofins = new List<NaturezaPISCOFINS>();
                    while (!parser.EndOfData)
                    {
                        string[] fields = parser.ReadFields();
                        NaturezaPISCOFINS NatPisCofins = new NaturezaPISCOFINS();

                        // Lines with fewer than seven fields are skipped instead of failing the
                        // file.
                        if (fields.Length < 7)
                            continue;

                        // A non-numeric code throws, the whole file returns null, and Importacao
                        // aborts the PIS/COFINS import.
                        var NatPisCofinsCodigo = int.Parse(fields[0].ToString());
                        // For CST 80 only codes from 200 to 700 inclusive are kept: 150 and 701
                        // are skipped, while 200 and 700 are kept.
                        if (CST == "80" && (NatPisCofinsCodigo < 200 || NatPisCofinsCodigo > 700))
                        {
                            continue;
                        }

                        // Rows with an end competence are skipped, so only natures without an end
                        // date are stored, and NO_Competencia_fim below is always empty.
                        if (!String.IsNullOrEmpty(fields[3].ToString()))
                        {
                            continue;
                        }
                        NatPisCofins.NO_CST = CST;
                        NatPisCofins.CD_Natureza = NatPisCofinsCodigo.ToString();
                        NatPisCofins.DS_Natureza = fields[1];
                        NatPisCofins.NO_Competencia_inicio = fields[2];
                        NatPisCofins.NO_Competencia_fim = fields[3];
                        NatPisCofins.NO_NCM = fields[4];

                        // Files without rate columns leave PC_PIS and PC_COFINS at their default
                        // of zero, and a line without the COFINS column leaves PC_COFINS at zero.
                        // An unparsable rate also becomes zero.
                        if (fields.Length > 7)
                        {
                            decimal decPisAliq;
                            // decimal.TryParse uses the current culture here, so the decimal
                            // separator it accepts follows the machine's regional settings.
                            NatPisCofins.PC_PIS = decimal.TryParse(fields[7].ToString(), out decPisAliq) ? decPisAliq : decimal.Zero;
                            decimal decCofinsAliq;
                            NatPisCofins.PC_COFINS = fields.Length > 8 && decimal.TryParse(fields[8].ToString(), out decCofinsAliq) ? decCofinsAliq : decimal.Zero;
                        }
                        lstNaturezaPisCofins.Add(NatPisCofins);
                    }

                    return lstNaturezaPisCofins;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Ocorreu um erro ao ler o arquiv TXT.", "Manipulação do Arquivo.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }

        /// <summary>
        /// Reads one UF's pipe-separated IPM file. The local name has no leading separator and is
        /// appended to the base directory as it is, and any malformed row makes the whole read
        /// return null.
        /// </summary>
        private List<CodigosIPM> RetornaTxtIPM(String Path, String UF)
        {
            try
            {
                String Extensao = @"ArquivosIPM" + UF + ".txt";

                String TempFilePath = BaixaArquivo(Path, Extensao);
                if (TempFilePath == "")
                    return null;

                using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(TempFilePath))
                {
                    parser.SetDelimiters(new string[] { "|" });
                    parser.HasFieldsEnclosedInQuotes = false; //Disable quotes

                    //Pula o header
                    parser.ReadLine();

                    List<CodigosIPM> lstCodigosIPM = new List<CodigosIPM>();
                    while (!parser.EndOfData)
                    {
                        string[] fields = parser.ReadFields();
                        CodigosIPM IPM = new CodigosIPM();
                        IPM.UF = UF;
                        IPM.Codigo = fields[0];
                        IPM.Descricao = fields[1];
                        // The date is reordered from its first, second and last blocks: "31122019"
                        // becomes "20191231". A value shorter than eight characters throws and the
                        // file is rejected.
                        IPM.DT_Inicio = fields[2].Substring(4, 4) + fields[2].Substring(2, 2) + fields[2].Substring(0, 2);
                        // An empty end date leaves DT_Fim null, which AtualizaIPM stores as "".
                        if (!String.IsNullOrEmpty(fields[3]))
                            IPM.DT_Fim = fields[3].Substring(4, 4) + fields[3].Substring(2, 2) + fields[3].Substring(0, 2);
                        lstCodigosIPM.Add(IPM);
                    }

                    return lstCodigosIPM;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Ocorreu um erro ao ler o arquiv TXT.", "Manipulação do Arquivo.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }

        /// <summary>
        /// Writes the barcodes and names of the given products to Produtos_Cest.csv in the base
        /// directory and tells the user how many products were listed. An empty table writes
        /// nothing and shows no message.
        /// </summary>
        private void GeraArquivoCEST(DataTable table)
        {
            if (table.Rows.Count <= 0)
                return;

            String arquivo = AppDomain.CurrentDomain.BaseDirectory + @"Produtos_Cest.csv";
            // The old file is deleted first because the writer below opens in append mode, which
            // would otherwise add to the previous list.
            if (File.Exists(arquivo))
                File.Delete(arquivo);

            String QuebraLinha = "CD_Produto; NM_Produto";
            StreamWriter sw = new StreamWriter(arquivo, true);
            sw.WriteLine(QuebraLinha);

            foreach (DataRow linha in table.Rows)
            {
                // Each line is "barcode; name", for example "7891234567890; Produto X", matching
                // the header separator.
                QuebraLinha = linha.Field<String>("CódigoDeBarra") + "; " + linha.Field<String>("NomeDoProduto");
                sw.WriteLine(QuebraLinha);
            }
            sw.Close();

            MessageBox.Show(table.Rows.Count.ToString() + " Produtos não puderam ser atualizados pois possuem mais de um possível CEST associado. " +
                "Foi gerado um arquivo em '" + arquivo + "' com os produtos que não foram automaticamente atualizados.",
                "Manipulação do Arquivo.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }



        /// <summary>
        /// Parses the semicolon-separated city file after one header line into TOM code, IBGE code,
        /// both city names and UF.
        /// </summary>
        private List<CsvTomMunicipio> RetonaCsvTomMunicipio(String Path)
        {
            try
            {
                String Extensao = @"/municipios_tom.csv";

                String TempFilePath = BaixaArquivo(Path, Extensao);
                if (TempFilePath == "")
                    return null;

                using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(TempFilePath))
                {
                    parser.SetDelimiters(new string[] { ";" });
                    parser.HasFieldsEnclosedInQuotes = true; //Enable quotes

                    //Pula o header
                    parser.ReadLine();

                    List<CsvTomMunicipio> csv_TOM = new List<CsvTomMunicipio>();
                    while (!parser.EndOfData)
                    {
                        string[] fields = parser.ReadFields();
                        CsvTomMunicipio TOM = new CsvTomMunicipio();
                        TOM.TOM = fields[0];
                        TOM.IBGE = fields[1];
                        TOM.MunicipioTom = fields[2];
                        TOM.MunicipioIbge = fields[3];
                        TOM.UF = fields[4];
                        csv_TOM.Add(TOM);
                    }

                    return csv_TOM;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Ocorreu um erro ao desserializar o CSV.", "Manipulação do Arquivo.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }
        /// <summary>
        /// Reads one ICMS adjustment file. The UF is taken from the last two characters of
        /// pDiretorio, so the directory must end with the state code, for example "...\SP". The
        /// source is pDiretorio plus a backslash plus the file name, and the local copy keeps that
        /// file name.
        /// </summary>
        private List<CodigosICMS> RetornaCodigosICMS(String pDiretorio, String pArquivo)
        {
            try
            {
                String pUF = pDiretorio.Substring(pDiretorio.Length - 2, 2);
                String TempFilePath = BaixaArquivo(pDiretorio + @"\" + pArquivo, pArquivo);
                if (string.IsNullOrEmpty(TempFilePath))
                    return null;

                using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(TempFilePath))
                {
                    parser.SetDelimiters(new string[] { "|" });
                    parser.HasFieldsEnclosedInQuotes = false; //Disable quotes

                    //Pula o header
                    parser.ReadLine();

                    List<CodigosICMS> lstCodigosICMS = new List<CodigosICMS>();
                    while (!parser.EndOfData)
                    {
                        string[] fields = parser.ReadFields();
                        CodigosICMS ICMS = new CodigosICMS("");
                        // Replace removes every occurrence of the UF text, not only a leading one:
                        // with UF "SP", "SP10000002" becomes "10000002".
                        ICMS.CD_Ajuste = fields[0].Replace(pUF, "");
                        ICMS.DS_Ajuste = fields[1];
                        // The date string is reordered with slashes: "31122019" becomes
                        // "12/31/2019". A shorter value throws and the whole file is rejected.
                        ICMS.DT_Ajuste = fields[2].Substring(2, 2) + "/" + fields[2].Substring(0, 2) + "/" + fields[2].Substring(4, 4);
                        ICMS.DS_UF = pUF;
                        lstCodigosICMS.Add(ICMS);
                    }

                    return lstCodigosICMS;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Ocorreu um erro ao desserializar o arquivo txt.", "Leitura do arquivo.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Sets ID_TOM on existing tblCidades rows whose ID_Cidade equals the IBGE code. Nothing is
        /// inserted, so codes with no matching city change no rows, and everything is committed in
        /// one transaction.
        /// </summary>
        private String AtualizaTomMunicipio(List<CsvTomMunicipio> ListaTOMs)
        {
            if (ListaTOMs == null)
                return "";

            if (!ValidaConexao())
                return "Erro ao conectar ao banco de dados";

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                con.Open();
                SqlCommand com = con.CreateCommand();
                SqlTransaction trans = con.BeginTransaction();
                com.Connection = con;
                com.Transaction = trans;

                try
                {
                    String sql_NCM = " UPDATE tblCidades SET ID_TOM = @TOM WHERE ID_Cidade = @IBGE ";
                    foreach (CsvTomMunicipio TOM in ListaTOMs)
                    { 
                        com.CommandText = sql_NCM;
                        com.Parameters.Clear();
                        com.Parameters.AddWithValue("@TOM", (object)TOM.TOM ?? "");
                        com.Parameters.AddWithValue("@IBGE", (object)TOM.IBGE ?? "");
                        com.ExecuteNonQuery();
                    }

                    trans.Commit();
                    return "Tabela de Municipio atualizado o cadastro TOM com sucesso.";
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "Tabela de Municipio não atualizada.";
                }
                finally
                {
                    con.Close();
                }
            }
        }

        #region Métodos de integração com o banco de dados.

        /// <summary>
        /// Empty until PreencheConnString runs, and ValidaConexao fails while it stays empty; each
        /// instance keeps its own copy.
        /// </summary>
        private String connectionString = "";
        /// <summary>
        /// With TP_Inicializacao false it loads the JSON settings and, if they are missing or
        /// incomplete, warns and takes whatever the frmConfiguracoes dialog returns. It still
        /// returns true even when the dialog leaves the settings incomplete. With true it builds
        /// config from the five arguments; any null argument returns false and leaves config as it
        /// was.
        /// </summary>
        public Boolean PreencherConfiguracoes(Boolean TP_Inicializacao, String Host = null, String Database = null, String User = null, String Password = null, String Estado = null)
        {
            if (TP_Inicializacao == false)
            {
                config = LerJSON(configPath);

                if (!ValidaConfiguracoes())
                {
                    String MsgConfg = "";
                    if (config == null)
                        MsgConfg = "Preencha as configurações de conexão ao banco antes de utilizar o aplicativo.";
                    else
                        MsgConfg = "Preencha as configurações de conexão ao banco corretamente.";

                    MessageBox.Show(MsgConfg, "Configurações.", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    frmConfiguracoes Tela = new frmConfiguracoes();
                    Tela.ShowDialog();

                    // The dialog's result replaces config without being validated again.
                    config = Tela.config;
                }
            }
            else
            {
                if (Host == null || Database == null || User == null || Password == null || Estado == null)
                    return false;

                config = new Configuracao();
                config.Endereco = Host;
                config.Base = Database;
                config.Usuario = User;
                config.Senha = Password;
                config.Estado = Estado;
            }

            return true;
        }

        /// <summary>
        /// Checks only host, database, user and password; Estado is not required here.
        /// </summary>
        public Boolean ValidaConfiguracoes()
        {
            if (config == null)
                return false;
            else if (String.IsNullOrEmpty(config.Endereco))
                return false;
            else if (String.IsNullOrEmpty(config.Base))
                return false;
            else if (String.IsNullOrEmpty(config.Usuario))
                return false;
            else if (String.IsNullOrEmpty(config.Senha))
                return false;

            return true;
        }

        /// <summary>
        /// A missing file gives null, which PreencherConfiguracoes treats as settings never filled.
        /// Malformed JSON is not caught here, so Newtonsoft's exception reaches the caller.
        /// </summary>
        public Configuracao LerJSON(String FilePath)
        {
            if(File.Exists(FilePath))
            {
                String Configjson = File.ReadAllText(FilePath);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Configuracao>(Configjson);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Overwrites the settings file with indented JSON and makes the new object the shared
        /// config. The connection string is only rebuilt at the next PreencheConnString call.
        /// </summary>
        public void GravarJSON(String FilePath, Configuracao novaConfiguracao)
        {
            //converti para JSON
            var Configjson = Newtonsoft.Json.JsonConvert.SerializeObject(novaConfiguracao, Newtonsoft.Json.Formatting.Indented);
            //escreve a string em um arquivo de texto
            File.WriteAllText(FilePath, Configjson);

            config = novaConfiguracao;
        }

        /// <summary>
        /// The four settings are placed into the format string as they are, producing SQL Server
        /// authentication with the stored user and password; a null config throws here.
        /// </summary>
        public void PreencheConnString()
        {
            connectionString = "Data Source={0}; Initial Catalog={1}; User Id={2}; Password={3};";
            connectionString = String.Format(connectionString, config.Endereco, config.Base, config.Usuario, config.Senha);
        }

        public String RetornaEstado()
        {
            // Reads the UF of the first company parameter row. A failed query or an empty table
            // gives "".
            String sql = " SELECT TOP 1 UF FROM tblParametros_empresa ";
            DataTable dtEmpresa = RetornaTable(sql);
            if (dtEmpresa == null || dtEmpresa.Rows.Count == 0)
                return "";

            // A DBNull UF also turns into "" through ToString.
            return dtEmpresa.Rows[0]["UF"].ToString();
        }

        /// <summary>
        /// Rebuilds the connection string itself, so it can be used before any import. It returns
        /// null after an unreachable database or a failed query, the latter after showing the
        /// error.
        /// </summary>
        public DataTable RetornaTable(String sql)
        {
            PreencheConnString();

            if (!ValidaConexao())
                return null;

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                try
                {
                    con.Open();
                    SqlCommand com = con.CreateCommand();
                    SqlTransaction trans = con.BeginTransaction();
                    com.Connection = con;
                    // The command has to be enlisted in the transaction opened above, or
                    // SqlCommand refuses to run it.
                    com.Transaction = trans;
                    DataTable DT = new DataTable();
                    com.CommandText = sql.ToString();
                    // DataTable.Load reads all rows before the connection is closed in finally, so
                    // the returned table is usable afterwards.
                    DT.Load(com.ExecuteReader());
                    return DT;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                finally
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Renames NCM codes on products and stamps DT_Alteracao, all in one transaction that is
        /// rolled back on the first error. It uses connectionString as already built, so
        /// PreencheConnString, Importacao or RetornaTable must have run on this instance first.
        /// </summary>
        public void AtualizaNCMProdutos(List<TableNewNCM> TableNovosNCMs)
        {
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                con.Open();
                SqlCommand com = con.CreateCommand();
                SqlTransaction trans = con.BeginTransaction();
                com.Connection = con;
                com.Transaction = trans;
                try
                {
                    String sql = " UPDATE Produtos SET DT_Alteracao = GETDATE(), NO_Codigo_NCM = @newNCM WHERE NO_Codigo_NCM = @oldNCM ";
                    // Pairs are applied in list order, so chains follow through: with
                    // "01012100"→"01012900" followed by "01012900"→"01013000", products that
                    // started on 01012100 end on 01013000.
                    foreach (TableNewNCM NewNCM in TableNovosNCMs)
                    {
                        com.CommandText = sql;
                        com.Parameters.Clear();
                        // Null codes are sent as empty strings, so a pair with a null old code
                        // only matches products whose NCM is "".
                        com.Parameters.AddWithValue("@newNCM", (object)NewNCM.newNCM ?? "");
                        com.Parameters.AddWithValue("@oldNCM", (object)NewNCM.oldNCM ?? "");
                        // ExecuteScalar still runs the UPDATE; for this statement it returns null,
                        // and the result is not used.
                        com.ExecuteScalar();
                    }
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    con.Close();
                }
            }
        }
        #endregion
    }
}
