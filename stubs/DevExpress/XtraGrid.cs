// Substituto do DevExpress (stand-in), sobre o Windows Forms: a grade mestre-detalhe de frmEditarNCMs.
// Cada GridView é um DataGridView sem vínculo, preenchido com as propriedades das linhas da lista.
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Mostra a MainView com as linhas de DataSource e, embaixo, a view de cada nível de LevelTree com
    /// a lista (propriedade RelationName) da linha focada.
    /// </summary>
    public class GridControl : UserControl, ISupportInitialize
    {
        private object dados;
        private BaseView principal;

        public GridLevelNode LevelTree { get; } = new GridLevelNode();

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public Control EmbeddedNavigator { get; } = new Control();

        /// <summary>Devolve o próprio objeto atribuído.</summary>
        public object DataSource
        {
            get { return dados; }
            set
            {
                dados = value;
                RefreshDataSource();
            }
        }

        public BaseView MainView
        {
            get { return principal; }
            set
            {
                principal = value;
                Monta();
            }
        }

        /// <summary>Mostra de novo os valores das linhas (a lista não avisa mudanças).</summary>
        public void RefreshDataSource()
        {
            if (principal == null)
                return;
            IEnumerable linhas = dados is IListSource ? ((IListSource)dados).GetList() : dados as IEnumerable;
            principal.Preenche(linhas ?? new object[0]);
            AtualizaDetalhes();
        }

        internal void AtualizaDetalhes()
        {
            object linha = principal == null ? null : principal.LinhaFocada;
            foreach (GridLevelNode nivel in LevelTree.Nodes.Where(n => n.LevelTemplate != null))
            {
                PropertyDescriptor relacao = linha == null ? null : TypeDescriptor.GetProperties(linha)[nivel.RelationName];
                nivel.LevelTemplate.Preenche((relacao == null ? null : relacao.GetValue(linha) as IEnumerable) ?? new object[0]);
            }
        }

        private void Monta()
        {
            Controls.Clear();
            if (principal == null)
                return;
            principal.Controle.Dock = DockStyle.Fill;
            Controls.Add(principal.Controle);
            foreach (GridLevelNode nivel in LevelTree.Nodes.Where(n => n.LevelTemplate != null))
            {
                nivel.LevelTemplate.Controle.Dock = DockStyle.Bottom;
                nivel.LevelTemplate.Controle.Height = Math.Max(80, Height / 3);
                Controls.Add(nivel.LevelTemplate.Controle);
            }
            RefreshDataSource();
        }

        public void BeginInit() { }

        public void EndInit()
        {
            Monta();
        }
    }

    public class GridLevelNode
    {
        public BaseView LevelTemplate { get; set; }

        public string RelationName { get; set; }

        public List<GridLevelNode> Nodes { get; } = new List<GridLevelNode>();
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }

        public string Name { get; set; }

        internal abstract Control Controle { get; }

        internal abstract object LinhaFocada { get; }

        internal abstract void Preenche(IEnumerable linhas);

        public void BeginInit() { }

        public void EndInit() { }
    }

    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    /// <summary>
    /// These arguments carry no row, column or value here, unlike DevExpress, whose
    /// CellValueChangedEventArgs gives RowHandle, Column and Value.
    /// </summary>
    public class CellValueChangedEventArgs : EventArgs { }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridEditingMode { Default, Inplace }

    /// <summary>
    /// Colunas visíveis na ordem de VisibleIndex; só as de AllowEdit e não ReadOnly são editáveis. Uma
    /// edição avisa CellValueChanging antes de gravar o valor na linha e CellValueChanged depois.
    /// </summary>
    public class GridView : BaseView
    {
        private readonly DataGridView grade = new DataGridView
        {
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false
        };
        private List<object> linhas = new List<object>();
        private IEnumerable origem;

        public GridView()
        {
            grade.CellEndEdit += (s, e) => Edita(e.RowIndex, e.ColumnIndex);
            grade.CurrentCellChanged += (s, e) =>
            {
                if (GridControl != null && GridControl.MainView == this)
                    GridControl.AtualizaDetalhes();
            };
        }

        public List<GridColumn> Columns { get; } = new List<GridColumn>();

        public event CellValueChangedEventHandler CellValueChanging;

        public event CellValueChangedEventHandler CellValueChanged;

        public int FocusedRowHandle
        {
            get { return grade.CurrentCell != null ? grade.CurrentCell.RowIndex : linhas.Count > 0 ? 0 : int.MinValue; }
        }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < linhas.Count ? linhas[rowHandle] : null;
        }

        public BorderStyles BorderStyle { get; set; }
        public int HorzScrollStep { get; set; }
        public OptionsBehavior OptionsBehavior { get; } = new OptionsBehavior();
        public OptionsCustomization OptionsCustomization { get; } = new OptionsCustomization();
        public OptionsFind OptionsFind { get; } = new OptionsFind();
        public OptionsSelection OptionsSelection { get; } = new OptionsSelection();
        public OptionsView OptionsView { get; } = new OptionsView();

        internal override Control Controle
        {
            get { return grade; }
        }

        internal override object LinhaFocada
        {
            get { return GetRow(FocusedRowHandle); }
        }

        /// <summary>A mesma lista com as mesmas linhas só atualiza os valores (e mantém a célula atual).</summary>
        internal override void Preenche(IEnumerable itens)
        {
            List<object> novas = itens.Cast<object>().ToList();
            if (itens == origem && novas.SequenceEqual(linhas))
            {
                for (int i = 0; i < linhas.Count; i++)
                    MostraLinha(i);
                return;
            }
            origem = itens;
            linhas = novas;
            grade.Rows.Clear();
            grade.Columns.Clear();
            foreach (GridColumn coluna in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                int largura = coluna.MaxWidth > 0 ? Math.Min(coluna.Width, coluna.MaxWidth) : coluna.Width;
                grade.Columns.Add(new DataGridViewTextBoxColumn
                {
                    Name = coluna.Name,
                    HeaderText = coluna.Caption,
                    MinimumWidth = Math.Max(2, coluna.MinWidth),
                    Width = Math.Max(largura, coluna.MinWidth),
                    ReadOnly = !coluna.OptionsColumn.AllowEdit || coluna.OptionsColumn.ReadOnly,
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                    Tag = coluna
                });
            }
            foreach (object linha in linhas)
                MostraLinha(grade.Rows.Add());
        }

        private static PropertyDescriptor Propriedade(object linha, DataGridViewColumn coluna)
        {
            return TypeDescriptor.GetProperties(linha)[((GridColumn)coluna.Tag).FieldName];
        }

        private void MostraLinha(int indice)
        {
            foreach (DataGridViewColumn coluna in grade.Columns)
            {
                PropertyDescriptor propriedade = Propriedade(linhas[indice], coluna);
                grade[coluna.Index, indice].Value = propriedade == null ? null : propriedade.GetValue(linhas[indice]);
            }
        }

        private void Edita(int linha, int coluna)
        {
            PropertyDescriptor propriedade = Propriedade(linhas[linha], grade.Columns[coluna]);
            object valor = grade[coluna, linha].Value;
            if (propriedade == null || Equals(Convert.ToString(valor), Convert.ToString(propriedade.GetValue(linhas[linha]))))
                return;

            // CellValueChanging fires only once, when the cell edit ends, whereas DevExpress
            // raises it as the user changes the value in the editor.
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs());
            propriedade.SetValue(linhas[linha], valor == null ? null : propriedade.Converter.ConvertFrom(valor));
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs());
            MostraLinha(linha);
        }
    }

    /// <summary>
    /// The Options classes here only store values, and none of them changes the DataGridView,
    /// whereas in DevExpress they control the view's behaviour and look.
    /// </summary>
    public class OptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public GridEditingMode EditingMode { get; set; }
        public bool ImmediateUpdateRowPosition { get; set; }
        public bool KeepFocusedRowOnUpdate { get; set; }
        public bool SummariesIgnoreNullValues { get; set; }
    }

    public class OptionsCustomization
    {
        public bool AllowGroup { get; set; }
    }

    public class OptionsFind
    {
        public bool AlwaysVisible { get; set; }
        public FindMode FindMode { get; set; }
        public string FindNullPrompt { get; set; }
        public bool ShowClearButton { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowFindButton { get; set; }
    }

    public class OptionsSelection
    {
        public bool MultiSelect { get; set; }
    }

    public class OptionsView
    {
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowGroupPanel { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>Só para que o namespace exista (frmEditarNCMs o importa).</summary>
    internal static class Marcador { }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Here Visible and VisibleIndex are separate, and a column shows only when Visible is
        /// true; in DevExpress, setting VisibleIndex to zero or more also makes the column visible.
        /// </summary>
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
    }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
    }
}
