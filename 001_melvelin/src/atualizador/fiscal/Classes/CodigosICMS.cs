/*
 * Builds, for one state code, an ordered list of table text file names, each tagged with a
 * sequential Codigo. The constructor creates the list and fills it at once through setArquivos, so
 * the list is complete when construction returns and nothing in this class changes it later.
 * Callers read the result through the CodigosLinks property. The four string properties are
 * separate storage that the shown code neither reads nor writes.
 */
using melvelin.ferramentas.integracao.ncm.Classes;
using System;
using System.Collections.Generic;

namespace melvelin.atualizador.fiscal.Classes
{
    /// <summary>
    /// One instance holds the file list for exactly one state, chosen when the instance is
    /// constructed; to get another state's files, construct a new instance.
    /// </summary>
    class CodigosICMS
    {
        /// <summary>
        /// DS_UF, CD_Ajuste, DS_Ajuste and DT_Ajuste are not set by the constructor or by
        /// setArquivos, so they stay null unless a caller assigns them.
        /// </summary>
        public String DS_UF { get; set; }
        public String CD_Ajuste { get; set; }
        public String DS_Ajuste { get; set; }
        public String DT_Ajuste { get; set; }

        /// <summary>
        /// Backing list for the CodigosLinks property; it is created once in the constructor and
        /// only ever added to by setArquivos.
        /// </summary>
        private List<melvelin.ferramentas.integracao.ncm.Classes.CodigosLinks> lstArquivos;

        /// <summary>
        /// Read-only property with no setter, but it returns the field's own list reference, so
        /// anything a caller adds or removes changes this instance's list as well.
        /// </summary>
        public List<melvelin.ferramentas.integracao.ncm.Classes.CodigosLinks> CodigosLinks
        {
            get
            {
                return lstArquivos;
            }
        }

        /// <summary>
        /// Unknown, lower-case or null codes do not throw; they leave the list empty, so callers
        /// get an empty list rather than null.
        /// </summary>
        public CodigosICMS(String pUF)
        {
            // The list must exist before setArquivos runs, because every branch calls Add on it
            // and would fail on a null field.
            lstArquivos = new List<CodigosLinks>();

            setArquivos(pUF);
        }

        /// <summary>
        /// Chooses at most one branch by exact string comparison and appends that state's entries
        /// in the order written. Each branch numbers Codigo from "1" upward, so a list always has
        /// Codigo values "1" to n, with n between one and three depending on the state.
        /// </summary>
        private void setArquivos(String pUF)
        {
            // The comparison is ordinal and case-sensitive, so "ac" or " AC" matches no branch.
            // Codigo only marks a position in the list, not a kind of table: Codigo "1" here names
            // a declaratory-values table, while Codigo "1" for AM names a fiscal-document table.
            if (pUF == "AC")
            {
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb1892-Tabela de Iinformações Adicionais da Apuração - Valores Declaratórios AC.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb1894-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal - AC.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "3", Link = "tb1897-Tabela de Códigos de Ajustes da Apuração do ICMS - AC.txt" });
            }
            else if (pUF == "AL")
            {
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb65-Tabela de Iinformações Adicionais da Apuração - Valores Declaratórios.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb238-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "3", Link = "tb11971-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
            }
            else if (pUF == "AM")
            {
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb767-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal - AM.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb768-Tabela de Iinformações Adicionais da Apuração - Valores Declaratórios - AM.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "3", Link = "tb11955-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
            }
            else if(pUF == "AP")
            {
                // AP lists the same two file names that AC lists as Codigo "2" and "3", but
                // numbers them "1" and "2", so the same file can have a different Codigo depending
                // on the state.
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb1894-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal - AC.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb1897-Tabela de Códigos de Ajustes da Apuração do ICMS - AC.txt" });
            }
            else if (pUF == "BA")
            {
                // File names are stored exactly as written, including accented letters and the
                // spacing around hyphens; these BA names also use a numbered prefix instead of the
                // "tb" form used by most other states.
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "5.1.1- Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "5.2 - Tabela de Informações Adicionais da Apuração - Valores Declaratórios - BA.txt" });
            }
            else if (pUF == "CE")
            {
                // CE gets a single entry, so the only Codigo in its list is "1".
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb1943-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
            }
            else if (pUF == "DF")
            {
                // DF's first entry is the same file name as AC's Codigo "2" entry, so renaming
                // that file affects the lists of AC, AP and DF.
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb1894-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal - AC.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb11979-Tabela de Códigos de Ajustes da Apuração do ICMS - DF.txt" });
            }
            else if (pUF == "ES")
            {
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb1790-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal ES.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb1948-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
            }
            else if (pUF == "GO")
            {
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb12008-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb12009-Tabela de Iinformações Adicionais da Apuração - Valores Declaratórios.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "3", Link = "tb12010-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal.txt" });
            }
            else if (pUF == "MA")
            {
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb974-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb1944-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
            }
            else if (pUF == "MG")
            {
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb1276-Tabela de Iinformações Adicionais da Apuração - Valores Declaratórios.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb12004-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "3", Link = "tb12005-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal.txt" });
            }
            else if (pUF == "MS")
            {
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb11982-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb11989-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal.txt" });
            }
            else if (pUF == "MT")
            {
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb1260-Tabela de Iinformações Adicionais da Apuração - Valores Declaratórios.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb11985-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "3", Link = "tb11986-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal - MT.txt" });
            }
            else if (pUF == "PA")
            {
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb1264-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb11974-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
            }
            else if (pUF == "PB")
            {
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb90-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb1858-Tabela de Iinformações Adicionais da Apuração - Valores Declaratórios.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "3", Link = "tb11956-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
            }
            else if (pUF == "PE")
            {
                // Unlike most entries, this name has only the prefix and the extension, with no
                // descriptive title.
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb11975.txt" }); // não tem nome ainda
            }
            else if (pUF == "PI")
            {
                // PI, like CE, has a one-entry list.
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb11976-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
            }
            else if (pUF == "PR")
            {
                // This PR entry has no "tb" prefix at all, so code that expects every name to
                // start with "tb" would not match it.
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "Tabela de Ajuste Benef Incentivos.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb809-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "3", Link = "tb12012-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
            }
            else if (pUF == "RJ")
            {
                // RJ has three entries, and two of them carry the same descriptive title with
                // different prefixes; Codigo is the only field that tells the entries apart.
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb11961-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb11977-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "3", Link = "tb11980-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
            }
            else if (pUF == "RN")
            {
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "ttb11949-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb11970-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
            }
            else if (pUF == "RO")
            {
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb11987-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb12011-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal.txt" });
            }
            else if (pUF == "RR")
            {
                // RR still gets one entry, so its list is not empty, but the Link value here is a
                // text without a .txt extension rather than a file name.
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "Não Possui" });
            }
            else if (pUF == "RS")
            {
                // RS orders its three entries differently from MG, whose titles are similar, so
                // the same Codigo refers to a different kind of table in each state.
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb1945-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb1946-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "3", Link = "tb12013-Tabela de Iinformações Adicionais da Apuração - Valores Declaratórios.txt" });
            }
            else if (pUF == "SC")
            {
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb1887-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb11997-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal.txt" });
            }
            else if (pUF == "SE")
            {
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb1389-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb12000-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
            }
            else if (pUF == "SP")
            {
                // The SP names end with the state code before the extension, written with a hyphen
                // in the first name and without one in the second.
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb11967-Tabela de Códigos de Ajustes da Apuração do ICMS - SP.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb11968-Tabela de Ajustes e Informações de Valores Provenientes de Documento Fiscal SP.txt" });
            }
            else if (pUF == "TO")
            {
                // TO is the last branch; any code not matched by this point adds nothing, which
                // leaves the list empty.
                lstArquivos.Add(new CodigosLinks() { Codigo = "1", Link = "tb1438-Tabela de Iinformações Adicionais da Apuração - Valores Declaratórios.txt" });
                lstArquivos.Add(new CodigosLinks() { Codigo = "2", Link = "tb1856-Tabela de Códigos de Ajustes da Apuração do ICMS.txt" });
            }

        }
    }
}
