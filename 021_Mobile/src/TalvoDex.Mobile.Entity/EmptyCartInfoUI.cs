using Evmeria.Core.Mvvm;
using Microsoft.Maui.Controls;

namespace TalvoDex.Mobile.Entity
{
    /// <summary>
    /// Representa la información que se muestra cuando el carrito de compras está vacío en la UI de la app.
    /// </summary>
    public class EmptyCartInfoUI : BindableBase
    {
        private string _label1;
        private string _label2;
        private ImageSource _image;

        /// <summary>
        /// Propiedad que obtiene o establece la imagen a mostrar cuando el carrito de compras está vacío.
        /// </summary>
        public ImageSource Image
        {
            get
            {
                return _image;
            }
            set
            {
                SetProperty(ref _image, value);
            }
        }

        /// <summary>
        /// Propiedad que obtiene o establece la primera frase a mostrar cuando el carrito de compras está vacío.
        /// </summary>
        public string Label1
        {
            get
            {
                return _label1;
            }
            set
            {
                SetProperty(ref _label1, value);
            }
        }

        /// <summary>
        /// Propiedad que obtiene o establece la segunda frase a mostrar cuando el carrito de compras está vacío.
        /// </summary>
        public string Label2
        {
            get
            {
                return _label2;
            }
            set
            {
                SetProperty(ref _label2, value);
            }
        }

    }
}
