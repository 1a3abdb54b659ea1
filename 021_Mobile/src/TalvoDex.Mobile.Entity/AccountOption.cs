using Evmeria.Core.Mvvm;
using Microsoft.Maui.Graphics;
using System.Linq;

namespace TalvoDex.Mobile.Entity
{
    /// <summary>
    /// Clase que representa una opción del menu de la aplicación móvil.
    /// </summary>
    public class AccountOption : BindableBase
    {
        /// <summary>
        /// Campo que almacena el valor de la opción.
        /// </summary>
        private string _label;

        /// <summary>
        /// Campo que almacena el valor de la url de la imagen fija de la opción.
        /// </summary>
        private string _image;

        /// <summary>
        /// Campo que almacena el valor de la url de la imagen animada de la opción.
        /// </summary>
        private string _backgroundImage = string.Empty;

        /// <summary>
        /// Campo que almacena el valor si el campo BackgroundImage se muestra.
        /// </summary>
        private bool _backgroundImageVisible;

        /// <summary>
        /// Campo que almacena el valor a que vista navega.
        /// </summary>
        private string _navigateToViewName;

        /// <summary>
        /// Campo que almacena el value para establecer el orden en la vista.
        /// </summary>
        private int _sort = 100;

        /// <summary>
        /// Campo que almacena los subitems de la opción.
        /// </summary>
        private AccountOptionCollection _subOptions;

        /// <summary>
        /// Campo que almacena el valor del título de los subitems de la opción.
        /// </summary>
        private string _subOptionTitle = string.Empty;

        /// <summary>
        /// Campo que almacena el valor del color de fondo de la opción.
        /// </summary>
        private Color _backgroundColor = Colors.Transparent;

        /// <summary>
        /// Campo que almacena el valor si la página destino se muestra de forma modal.
        /// </summary>
        private bool _isModal = false;

        private bool _navigateToClevertapService = false;

        /// <summary>
        /// Constructor por defecto.
        /// </summary>
        public AccountOption()
        {
            _subOptions = new AccountOptionCollection();
        }

        /// <summary>
        /// Propiedad que obtiene o establece el valor de la opción.
        /// </summary>
        /// <value>
        /// El valor de la opción.
        /// </value>
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                SetProperty(ref _label, value);
            }
        }

        /// <summary>
        /// Propiedad que obtiene o establece el valor de la url de la imagen de la opción.
        /// </summary>
        /// <value>
        /// El valor de la url de la imagen de la opción.
        /// </value>
        public string Image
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
        /// Propiedad que obtiene o establece el valor de la pagina a navegar.
        /// </summary>
        public string NavigateToViewName
        {
            get { return _navigateToViewName; }
            set { SetProperty(ref _navigateToViewName, value); }
        }

        /// <summary>
        /// Propiedad que obtiene o establece si el campo BackgroundImage se visualiza o no.
        /// </summary>
        public bool BackgroundImageVisible
        {
            get { return _backgroundImageVisible; }
            set { SetProperty(ref _backgroundImageVisible, value); }
        }

        /// <summary>
        /// Propiedad que obtiene o establece el valor de la url de la imagen de animada opción.
        /// </summary>
        /// <value>
        /// El valor de la url de la imagen de la opción.
        /// </value>
        public string BackgroundImage
        {
            get
            {
                return _backgroundImage;
            }
            set
            {
                SetProperty(ref _backgroundImage, value);
            }
        }

        /// <summary>
        /// Propiedad que indica si la opción tiene sub-opciones o no.
        /// </summary>
        public bool HasSubOptions
        { get { return SubOptions?.Any() ?? false; } }

        /// <summary>
        /// Propiedad que obtiene o establece las sub-opciones de la opción.
        /// </summary>
        public AccountOptionCollection SubOptions
        {
            get { return _subOptions; }
            set { SetProperty(ref _subOptions, value); }
        }

        /// <summary>
        /// Propiedad que obtiene o establece el color del fondo de la opción.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                SetProperty(ref _backgroundColor, value);
            }
        }

        /// <summary>
        /// Propiedad que obtiene o establece el valor que indica el orden en como se mostraran en la vista.
        /// </summary>
        public int Sort
        {
            get { return _sort; }
            set { SetProperty(ref _sort, value); }
        }

        /// <summary>
        /// Propiedad que obtiene o establece el valor del título de las sub-opciones de la opción.
        /// </summary>
        public string SubOptionTitle
        {
            get
            {
                return _subOptionTitle;
            }
            set
            {
                SetProperty(ref _subOptionTitle, value);
            }
        }

        /// <summary>
        /// Propiedad que obtiene o establece si la página destino se muestra de forma modal.
        /// </summary>
        public bool IsModal
        {
            get
            {
                return _isModal;
            }
            set
            {
                SetProperty(ref _isModal, value);
            }
        }

        public bool NavigateToClevertapService
        {
            get { return _navigateToClevertapService; }
            set { SetProperty(ref _navigateToClevertapService, value); }
        }
    }
}
