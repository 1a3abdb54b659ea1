namespace TalvoDex.Mobile.Controls
{
    /// <summary>
    /// Control de ordenamiento y filtrado de productos
    /// </summary>
    public partial class SortAndFilterProductsControl : ContentView
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Contructor heredado
        /// </summary>
        public SortAndFilterProductsControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
