/*
 * Holds the app's user-facing Spanish texts as compile-time string constants, grouped into nested
 * static classes by screen or feature, so callers write paths such as Messages.Login.AlertTitle.
 * The classes have no behavior: they hold alert bodies, titles, button captions, wait notices and
 * validation prompts for display. Some texts contain composite format items such as {0} and only
 * receive their values when passed through string.Format with matching arguments. One member,
 * MyTips.Title, is a static field initialized from ResourceHelper rather than a constant, so it is
 * the only value here resolved at run time.
 */
namespace TalvoDex.Mobile.Resources
{
    /// <summary>
    /// Being static, the class and its nested classes cannot be instantiated. The const members are
    /// copied into each calling assembly at compile time, so editing a text here takes effect only
    /// after the projects that reference it are rebuilt.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// Reading one of the const members here does not run the type initializer. Title is the
        /// only field that needs it, and its value is fetched once, no later than the first read of
        /// Title.
        /// </summary>
        public static class MyTips
        {
            public const string LoadingTipsErrorMessage = "No se proceso la solicitud correctamente, inténtalo nuevamente.";
            public const string RaitingSuccessMessage = "Gracias por tu calificación.";
            public const string RaitingErrorMessage = "Algo pasó al momento de envíar la calificación. inténtalo nuevamente.";
            public const string RaitingValidationMessage = "Recuerda seleccionar una calificación.";
            public const string DownloadErrorMessage = "Algo pasó al momento de descargar el documento.";
            /// <summary>
            /// This member is not const because its value comes from another member, and a const
            /// needs a literal. Helpers here resolves to the TalvoDex.Mobile.Resources.Helpers
            /// namespace. Because it is a public, non-readonly static field, it keeps the value
            /// read at initialization until some code assigns it. Unlike the constants, it cannot
            /// be used as a switch case label or as an attribute argument.
            /// </summary>
            public static string Title = Helpers.ResourceHelper.TipsTitleText;
        }
        /// <summary>
        /// Texts for the account area: section titles, prompts shown when the site or address
        /// changes, username validation during activation, and the delete-account flow.
        /// </summary>
        public static class Account
        {
            public const string Title = "Cuenta";
            /// <summary>
            /// The plain and B2B variants differ only in one detail. The B2B text adds that the
            /// cart will be cleared. The address-change pair just below follows the same pattern,
            /// so a B2B caller that picks the plain text would leave out the cart warning.
            /// </summary>
            public const string ChangeBranchOfficeMessage = "Vas a cambiar de sitio y esto recarga la tienda. Deseas continuar?";
            public const string ChangeBranchOfficeMessageB2B = "Vas a cambiar de sitio, esto recarga la tienda y limpia tu carrito. Deseas continuar?";
            public const string ChangeCustomerAddressMessage = "Vas a cambiar de sitio ó dirección y esto recarga la tienda. Deseas continuar?";
            public const string ChangeCustomerAddressMessageB2B = "Vas a cambiar de sitio ó dirección, esto recarga la tienda y limpia tu carrito. Deseas continuar?";
            public const string MyAccountTitle = "Mi Cuenta";
            public const string MyAccountTitleGroup = "Gestionar mi Cuenta";
            public const string MyAddressesTitle = "Mis Direcciones";
            public const string ChangePasswordTitle = "Cambiar Contraseña";
            public const string JallenoTitle = "Jalleno";
            public const string MyInvoicesTitle = "Pagar Mis Facturas";
            public const string ActivateTitle = "Activar mi cuenta";

            /// <summary>
            /// ErrorEmptyUsername and ErrorNullUsername are separate constants that hold identical
            /// text. Editing one leaves the other unchanged, so a change meant for both cases has
            /// to be made twice.
            /// </summary>
            public const string ErrorEmptyUsername = "Debes ingresar el tu nombre de usuario.";
            public const string ErrorNullUsername = "Debes ingresar el tu nombre de usuario.";
            public const string ErrorUsernameNotExist = "El nombre de usuario que ingresaste no existe.";
            public const string ErrorExceptionValidateService = "Se presentó un error al validar tu nombre de usuario, inténtalo de nuevo.";
            public const string ErrorExceptionValidateCodeService = "Algo pasó al intentar enviarte el código de verificación, intenta nuevamente.";
            public const string ErrorActiveUser = "Tu usuario ya se encuentra activo; ingresa a la App.";
            public const string ActivationAccountMessage = "";
            /// <summary>
            /// Shown as a wait notice while the store reloads. Its wording matches the reload
            /// warnings in the change-site prompts above.
            /// </summary>
            public const string WaitUpdateStore = "Un momento, estamos actualizando tu tienda.";
            public const string PaymentHistoryLabel = "Historial de Pagos";
            /// <summary>
            /// The delete-account texts cover four steps: the yes/no confirmation, the wait notice
            /// during processing, and the success and failure results. DeleteAccountTitle gives the
            /// heading.
            /// </summary>
            public const string DeleteAccountValidationMessage = "Vas a eliminar tu cuenta, deseas continuar?";
            public const string DeleteAccountSuccessMessage = "Tu cuenta se ha eliminado con exito!";
            public const string DeleteAccountErrorMessage = "Algo pasó al momento de eliminar tu cuenta, inténtalo de nuevo.";
            public const string DeleteAccountTitle = "Eliminar Cuenta";
            public const string DeleteAccountWaitMessage = "Un momento, estamos procesando tu solicitud.";
        }
        public static class AddressPopup
        {
            public const string Title = "Selecciona tu sitio de despacho";
        }
        /// <summary>
        /// Shared captions for alert buttons, so individual screens do not each define their own.
        /// Si and No form the yes/no pair used with the confirmation questions elsewhere in this
        /// class.
        /// </summary>
        public static class AlertButtons
        {
            public const string OkButton = "Aceptar";
            public const string CancelButton = "Cancelar";
            public const string YesButton = "Si";
            public const string NoButton = "No";
        }
        public static class Application
        {
            /// <summary>
            /// A question that expects a yes/no answer about installing a newer app version. It has
            /// no format items.
            /// </summary>
            public const string StoreUpdatingMessage = "Tenemos una nueva versión para ti. ¿Quieres actualizarla para disfrutar las nuevas funcionalidades y mejoras?";
        }
        public static class AttachmentSupport
        {
            /// <summary>
            /// NoCaptureSupport is for devices that cannot capture images. PhotoNameRequiredMessage
            /// is the validation prompt for a missing photo name.
            /// </summary>
            public const string NoCaptureSupport = "Parece que su dispositivo no soporta captura de imágenes.";
            public const string PhotoNameRequiredMessage = "El nombre de la foto es requerido.";
        }
        public static class Catalog
        {
            public const string Title = "Promos";
            public const string LoadingErrorMessage = "Ocurrió un error al cargar los productos.";
            public const string ProductNotFoundMessage = "No se encontraron productos.";
            /// <summary>
            /// This text has one format item. string.Format(ProductFoundMessage, 3) gives
            /// "Encontramos 3 producto(s).". The "(s)" is literal text, so the same string reads
            /// correctly for a count of 1 and for any larger count.
            /// </summary>
            public const string ProductFoundMessage = "Encontramos {0} producto(s).";
        }
        public static class Categories
        {
            public const string Title = "Tienda";
        }
        /// <summary>
        /// Texts for the password-change and account-verification flow: code entry results,
        /// resending the code, logging off, and entering an email or mobile number as the contact.
        /// </summary>
        public static class ChangePassword
        {
            public const string AlertTitle = "Cambio de contraseña";
            public const string VerifyCodeSuccessfullMessage = "Cambio de contraseña exitoso";
            public const string VerifyCodeFailureMessage = "El código que ingresaste es incorrecto, por favor inténtalo nuevamente.";
            public const string VerifyCodeErrorMessage = "Ocurrió un error al validar tu código de verificación, por favor inténtalo nuevamente.";
            public const string VerifyCodeEmptyMessage = "Olvidaste ingresar tu código de validación, por favor inténtalo nuevamente.";
            public const string ReSendVerificationCodeMessage = "Hemos enviado un nuevo código para activar tu cuenta.";
            public const string ExceptionLogOff = "Ocurrió un error cerrando sesión";
            public const string LoginWithOtherAccountMessage = "¿Seguro quieres iniciar sesion con otra cuenta?";
            /// <summary>
            /// This text ends with a trailing space, so appending AdditionalInformationLabel
            /// directly gives "Si los datos no son correctos intente recibir el código por otro
            /// correo o celular" with no extra separator. Trimming the space would join the two
            /// words.
            /// </summary>
            public const string AdditionalInformationText = "Si los datos no son correctos intente ";
            public const string AdditionalInformationLabel = "recibir el código por otro correo o celular";
            public const string SendCodeMessage = "Un momento, estamos envíando tu información...";
            public const string VerificationAlertTitle = "Verificación de cuenta";
            public const string SendCodeErrorMessage = "Ocurrió un error al envíar tu código de verificación, por favor inténtalo nuevamente.";
            public const string SecurityQuestionValidationMessage = "Olvidaste ingresar tu respuesta, por favor inténtalo nuevamente.";
            public const string SecurityQuestionValidMessage = "La información se ha validado exitosamente.";
            /// <summary>
            /// The three validation prompts that follow separate the cases: a badly formed email, a
            /// badly formed mobile number, and neither field filled in.
            /// </summary>
            public const string InvalidEmailMessage = "El correo ingresado es incorrecto.";
            public const string InvalidMobileNumberMessage = "El número de celular ingresado es incorrecto.";
            public const string EmptyInformationMessage = "Debes indicar un correo o un número de celular para poder continuar.";
        }
        public static class CreditCard
        {
            public const string Title = "Adicionar Tarjeta";
            public const string SaveCardMessage = "Deseas guardar la tarjeta?";
            /// <summary>
            /// One combined prompt covers both the incomplete card data and the unaccepted terms.
            /// It does not say which of the two conditions failed.
            /// </summary>
            public const string NotValidMessage = "Debes ingresar todos los datos de tu tarjeta y aceptar los Términos y Condiciones.";
            public const string ErrorMessage = "Ocurrió un error al procesar tu tarjeta, por favor intenta nuevamente.";
        }
        public static class FavoriteList
        {
            /// <summary>
            /// FavoriteList.AddProductMessage and FavoriteListDetail.AddProductMessage below hold
            /// the same question as independent constants, so a wording change must be applied to
            /// both.
            /// </summary>
            public const string Title = "Lista de Favoritos";
            public const string EmptyListNameMessage = "Debes digitar el nombre de tu lista.";
            public const string AddProductMessage = "Quieres agregar todos los productos al carrito?";
            public const string ProductAddedMessage = "Los productos fueron agregados al carrito.";
            public const string ProductAddingErrorMessage = "Ocurrió un error al agregar los productos al carrito.";
        }
        public static class FavoriteListDetail
        {
            public const string AlertTitle = "Lista de Favoritos";
            public const string AddProductMessage = "Quieres agregar todos los productos al carrito?";
            public const string SoldOutProducts = "Tu lista tiene productos agotados, estos no serán incluidos en tu compra.";
            /// <summary>
            /// This text takes one argument, the item name. string.Format(DeleteProduct, "Café")
            /// produces "Quieres eliminar Café de tu lista?". If the format call is skipped, the
            /// literal "{0}" shows up in the text.
            /// </summary>
            public const string DeleteProduct = "Quieres eliminar {0} de tu lista?";
        }
        public static class FilterOptions
        {
            public const string Title = "Opciones de Filtro";
            public const string FilterOptionsNotSelectedMessage = "No has seleccionado ninguna opción de filtro, por favor inténtalo nuevamente.";
            public const string FilterOptionErrorMessage = "Se presentó un error, por favor inténtalo nuevamente.";
        }
        public static class Login
        {
            /// <summary>
            /// Texts for authentication: the alert title, bad-credential and empty-field prompts,
            /// an inactive-account notice, and a forced password-change notice.
            /// </summary>
            public const string AlertTitle = "Autenticación";
            public const string LoginExceptionMessage = "No es posible autenticar el usuario, por favor verifica el usuario y la contraseña.";
            public const string TypeCredentialsMessage = "Olvidaste ingresar tu usuario o contraseña";
            public const string CustomerInformationMessage = "No fue posible validar el usuario, por favor inténtalo nuevamente.";
            public const string InactiveAccountMessage = "Tu cuenta esta inactiva, ponte en contácto con servicio al cliente.";
            public const string ValidationCodeEmptyMessage = "Olvidaste ingresar tu código de validación, por favor inténtalo nuevamente.";
            public const string PasswordChangeRequiredMessage = "Por seguridad es necesario que cambies tu contraseña.";
        }
        public static class ManageAddress
        {
            public const string TitleList = "Mis Direcciones";
            public const string TitleFormEdit = "Editar Dirección";
            public const string AlertTitle = "Direcciones";
            public const string TitleFormNew = "Nueva Dirección";
            /// <summary>
            /// The validation prompts in this class each name the missing fields: department and
            /// city, neighborhood, address and phone, the address label, and first and last names.
            /// </summary>
            public const string ErrorStateAndCityEmpty = "Debes seleccionar el Departamento y la Ciudad.";
            public const string ErrorNeighborhoodEmpty = "Debes seleccionar o escribir tu barrio.";
            public const string AddressEmptyFieldsErrorMessage = "Escribe tu dirección y el número de teléfono.";
            public const string SaveMessage = "Vamos a guardar tu dirección, deseas continuar?";
            public const string SuccessfulSave = "Tu información ha sido guardada correctamente!.";
            public const string SaveExceptionMessage = "Algo pasó al registrar tu información. inténtalo nuevamente.";
            public const string DeleteMessage = "Vamos a eliminar tu dirección, ¿deseas continuar?";
            /// <summary>
            /// The text states a rule: the main address cannot be deleted until another address is
            /// set as main. Nothing in this class enforces that rule.
            /// </summary>
            public const string DeleteWarningMessage = "No es posible eliminar la Dirección Principal, antes debe configurar otra dirección como principal";
            public const string DeleteSucessfullMessage = "Eliminado exitoso";
            public const string DeleteExceptionMessage = "Algo pasó al Eliminar la dirección. inténtalo nuevamente.";
            /// <summary>
            /// The {0} sits between the colon and "Ejemplo", so whatever is passed as the argument
            /// becomes the separator. Passing Environment.NewLine puts "Ejemplo: Casa, Oficina,
            /// etc." on its own line after "Escribe como quieres guardar la dirección:".
            /// </summary>
            public const string AddressNameEmptyFieldsErrorMessage = "Escribe como quieres guardar la dirección:{0}Ejemplo: Casa, Oficina, etc.";
            public const string ErrorNameAndLastNameEmpty = "Escribe tus nombre(s) y apellido(s).";
            /// <summary>
            /// Tells the user that billing data must be completed before an address can be added.
            /// </summary>
            public const string CustomerWithoutAddressValidationMessage = "Para agregar una dirección debes completar los datos de facturación.";
        }
        public static class MarkingInformation
        {
            public const string Title = "Marcar producto";
            public const string TitleEdit = "Marcación";
            /// <summary>
            /// This text is identical to ManageAddress.SuccessfulSave but defined separately,
            /// including the trailing "!." punctuation.
            /// </summary>
            public const string SuccessfulSave = "Tu información ha sido guardada correctamente!.";
            public const string DeleteMessage = "Vas a eliminar la marcación, deseas continuar?";
            /// <summary>
            /// MarkingQuantityError, MarkingQuantityMessage and QuantityProductWithMarkingMessage
            /// all cover marked quantities reaching or exceeding the product quantity. Each has its
            /// own wording.
            /// </summary>
            public const string MarkingQuantityError = "Ya tienes el total de productos con marcación.";
            public const string MarkingQuantityMessage = "El total de productos con marcación es mayor a la cantidad total del producto.";
            public const string QuantityProductWithMarkingMessage = "No es posible adicionar una nueva marcación, debido a que ya cuentas con el total de productos marcados.";
            public const string MarkingTypeError = "Debes seleccionar un tipo de marcación.";
            public const string MarkingPositionError = "Debes seleccionar la posición del mensaje.";
            public const string MarkingMessageError = "Debes escribir o seleccionar un mensaje predeterminado.";
            public const string MarkingImageError = "Debes seleccionar una imagen.";
            public const string MarkingBothError = "Debes seleccionar una imagen y escribir o seleccionar un mensaje predeterminado.";
            public const string SaveExceptionMessage = "Algo pasó al registrar la información. inténtalo nuevamente.";
            /// <summary>
            /// The single {0} is the maximum message length.
            /// string.Format(MarkingMessageLengthError, 50) gives "La longitud del mensaje no puede
            /// superar los 50 caracteres.".
            /// </summary>
            public const string MarkingMessageLengthError = "La longitud del mensaje no puede superar los {0} caracteres.";
            /// <summary>
            /// The {0} here is followed by no unit and no period, so the argument must supply any
            /// unit itself. This differs from MarkingImageSizeValidation, which puts its {0} inside
            /// parentheses.
            /// </summary>
            public const string MarkingImageLengthError = "El tamaño de la imagen no puede superar los {0}";
            /// <summary>
            /// The {0} is the pending count. string.Format(SaveMessage, 2) gives "Todavía tienes 2
            /// productos pendientes por marcar o adjuntar imagen, deseas continuar?".
            /// </summary>
            public const string SaveMessage = "Todavía tienes {0} productos pendientes por marcar o adjuntar imagen, deseas continuar?";
            /// <summary>
            /// This text needs three arguments, in order: the article, a count, and the word that
            /// follows the count. string.Format with fewer than three arguments throws
            /// FormatException, because the indices {1} and {2} would have no value.
            /// </summary>
            public const string TotalQuantityMarkingMessage = "No es posible disminuir la cantidad del artículo {0} ya que tiene {1} {2} con marcación.";
            public const string SavingMessage = "Guardando información.";
            public const string DeleteMarkingMessage = "Quieres eliminar esta marcación?";
            public const string MarkingSpecsTitle = "Especificaciones de marcado";
            public const string MarkingImageSizeValidation = "El tamaño de la imagen seleccionada es mayor al tamaño permitido ({0}).";
            /// <summary>
            /// Shown when marking is attempted without a logged-in user. The text asks the user to
            /// sign in first.
            /// </summary>
            public const string MarkingAuthenticatedUserValidation = "Para utilizar la funcionalidad de marcación debes ingresar con tu usuario.";
        }
        public static class MyCreditCards
        {
            public const string Title = "Mis Tarjetas";
            /// <summary>
            /// The text of this constant confirms that a card was removed, which matches the
            /// removal failure reported by CardErrorMessage.
            /// </summary>
            public const string CardAddedSuccessfullyMessage = "Tu tarjeta fue eliminada satisfactoriamente.";
            public const string CardErrorMessage = "Ocurrió un error al eliminar tu tarjeta, por favor inténtalo nuevamente.";
        }
        public static class Notifications
        {
            public const string Title = "Notificaciones";
            public const string HeaderMessageText = "Encuentra acá las ultimas notificaciones relacionadas con tus pedidos";
            public const string LoadNotificationErrorMessage = "Ocurrió un error obteniendo las ultimas notificaciones, por favor inténtalo nuevamente.";
            public const string LoadDetailErrorMessage = "Ocurrió un error obteniendo el detalle de la notificación, por favor inténtalo nuevamente.";
        }
        public static class PayInvoices
        {
            /// <summary>
            /// Validation and confirmation texts for invoice payment. They cover no selection, a
            /// payment failure, leaving mid-payment, amount limits, no pending invoices, and
            /// invoices already under payment validation.
            /// </summary>
            public const string InvoicesValidationMessage = "Debes seleccionar una factura para continuar.";
            public const string InvoicesPaymentErrorMessage = "Algo pasó en el proceso de pago. Intentalo nuevamente.";
            public const string InvoicesPaymentCloseViewMessage = "Tu factura está en proceso de pago y al cerrar esta página puedes peder la información, deseas continuar?";
            /// <summary>
            /// The {0} receives the total to be paid, already formatted by the caller. For example,
            /// string.Format(InvoicesPaymentQuestionMessage, "$50.000") gives "...por un valor de
            /// $50.000 ¿Deseas continuar?".
            /// </summary>
            public const string InvoicesPaymentQuestionMessage = "Se va a realizar el proceso de pago por un valor de {0} ¿Deseas continuar?";
            public const string InvoicesAmountValidationMessage = "El valor a pagar de la factura no puede ser mayor al saldo.";
            /// <summary>
            /// The "(0)" in this text and in the detail variant below uses parentheses, not braces,
            /// so string.Format treats it as literal text. Changing it to "{0}" would turn it into
            /// a format item that needs an argument.
            /// </summary>
            public const string InvoicesAmountZeroValidationMessage = "El valor a pagar debe ser mayor a (0).";
            public const string InvoicesDetailAmountZeroValidationMessage = "El valor a pagar de cada factura debe ser mayor a (0).";
            /// <summary>
            /// The {0} takes the identification number that was searched.
            /// string.Format(InvoicesNotFoundMessage, "123") ends with "identificación: 123.".
            /// </summary>
            public const string InvoicesNotFoundMessage = "No se encontraron facturas pendientes para la identificación: {0}.";
            public const string InvoicesPaymentValidationMessage = "Una o algunas facturas seleccionadas se encuentran en proceso de validación de pago.";
        }
        public static class PaymentHistory
        {
            public const string Title = "Histórico de Pagos";
            /// <summary>
            /// The text only announces the one-year limit. No filtering of invoices happens in this
            /// class.
            /// </summary>
            public const string OnlyInvoiceGreaterThanLastYearText = "Solo se mostraran las facturas correspondientes al ultimo año";
        }
        public static class ProductDetail
        {
            public const string Title = "Detalle del Producto";
            public const string GetProductCardDetailErrorMessage = "Ocurrió un error al momento de obtener el detalle del producto, por favor inténtalo nuevamente";
            public const string LoadingProductCardDetailMessage = "Obteniendo información del producto...";
        }
        /// <summary>
        /// Texts for the registration flow: data validation, activation codes, required-field
        /// prompts, step button captions, wait notices, and photo or file attachment checks for
        /// business documents.
        /// </summary>
        public static class Register
        {
            public const string AlertTitle = "Mi Registro";
            public const string Title = "Mi Registro";
            public const string UserExistNotActiveMessage = "Tu usuario esta inactivo, te enviaremos un código de activación.";
            public const string CustomerExistInfoMessage = "Ya te encuentras registrado en nuestra plataforma, por favor ingresa con tu usuario y contraseña.";
            public const string RegisterSuccessfulMessage = "Tu registro ha sido exitoso, te enviaremos un código para activar tu cuenta.";
            public const string ErrorValidationExceptionMessage = "Se presentó un error al validar tus datos, por favor inténtalo nuevamente.";
            public const string ValidationCodeSuccessfulMessage = "Excelente, tu cuenta se ha activado con éxito bienvenido a la Tienda.";
            public const string ValidationCodeFailureMessage = "El código que ingresaste es incorrecto, por favor inténtalo nuevamente.";
            public const string ReSendValidationCodeMessage = "Hemos enviado un nuevo código para activar tu cuenta.";
            public const string ValidationCodeErrorMessage = "Ocurrió un error al validar tu código de activación, por favor inténtalo nuevamente.";
            /// <summary>
            /// The text states the password rule: alphanumeric characters, upper and lower case,
            /// and at least 8 characters. The check that applies the rule lives outside this class,
            /// so any change to the rule needs the text updated too.
            /// </summary>
            public const string PasswordFormatErrorMessage = "En la contraseña debes tener en cuenta: Caracteres alfanuméricos, Mayúsculas, minúsculas y debe tener como mínimo 8 caracteres.";
            public const string ConfirmPasswordErrorMessage = "La contraseña de confirmación no coincide con la contraseña.";
            public const string ConfirmEmailErrorMessage = "El correo de confirmación no coincide con el correo electrónico.";
            public const string EmailNoValidErrorMessage = "El correo ingresado no es valido, verificalo e intenta nuevamente.";
            public const string SaveExceptionMessage = "Algo pasó al registrar tu información, por favor inténtalo nuevamente.";
            public const string UserExistMessage = "Tu cuenta de correo ya existe en nuestro sistema, por favor intenta con otra.";
            public const string LocationExceptionMessage = "Debes otorgar permisos de Ubicación a la app.";
            public const string NotContinueExceptionMessage = "No es posible continuar.";
            public const string DocumentEmptyFieldsErrorMessage = "Debes seleccionar el Departamento y Ciudad de tu dirección.";
            public const string CredenctialEmptyFieldsErrorMessage = "La siguiente información es necesaria (Correo electrónico, Contraseña y no olvides confirmarla).";
            public const string AddressEmptyFieldsErrorMessage = "Escribe tu dirección.";
            public const string NeighborhoodEmptyFieldsErrorMessage = "Debes seleccionar o escribir tu barrio.";
            public const string BasicInfoEmptyFieldsErrorMessage = "La siguiente información es necesaria (Tipo de identificación, Número de identificación, Nombre, Apellido, Teléfono móvil).";
            public const string BasicInfoEmptyErrorMessage = "La siguiente información es necesaria (Tipo de identificación, Número de identificación, Teléfono móvil y Razón social).";
            public const string BusinessTypeAndBusinessNameEmptyErrorMessage = "La siguiente información es necesaria (Tipo de Negocio y Razón Social).";
            public const string BusinessNameEmptyErrorMessage = "La siguiente información es necesaria (Razón Social).";
            public const string BusinessTypeEmptyErrorMessage = "La siguiente información es necesaria (Tipo de Negocio).";
            /// <summary>
            /// The text states that a mobile number must have 10 digits. A validator with a
            /// different length would contradict this message.
            /// </summary>
            public const string MobileNoValidFieldsErrorMessage = "El número móvil debe ser de 10 dígitos.";
            public const string TermsSelectedErrorMessage = "No olvides aceptar los Términos y Condiciones.";
            /// <summary>
            /// The {0} comes right before "- Protección", so passing a newline moves the bulleted
            /// policy name onto its own line after the colon.
            /// </summary>
            public const string PersonalInformationSelectedErrorMessage = "No olvides aceptar la política de:{0}- Protección de Datos Personales";
            public const string ValidationEmptyFieldsErrorMessage = "Debe llenar los campos.";
            /// <summary>
            /// Captions for the registration step button. Continuar is for the intermediate steps
            /// and Finalizar for the last one.
            /// </summary>
            public const string NameNextButton = "Continuar";
            public const string EndNextButton = "Finalizar";
            public const string CompletedValidationCodeMessage = "Felicitaciones, Completaste tu Registro!!";
            public const string WaitValidInformation = "Un momento, estamos validando tu identificación.";
            /// <summary>
            /// The same {0} appears seven times, each before a "- " item, and all of them take the
            /// single argument. string.Format(ValidateInfoEmptyFieldsErrorMessage, "\n") lists
            /// every required field on its own line.
            /// </summary>
            public const string ValidateInfoEmptyFieldsErrorMessage = "La siguiente información es requerida :{0}- Tipo de identificación{0}- Número de identificación{0}- Departamento{0}- Ciudad{0}- Numero de Celular{0}- Correo Electrónico y{0}- Contraseña.";
            public const string CompleteBillingInformation = "Completa los datos de facturación";
            public const string SaveMessage = "Vamos a registrar tu información, deseas continuar?";
            public const string IdentificationRegexMessage = "El número de identificación no puede contener espacios o caracteres especiales.";
            public const string SendCodeByMobileErrorMessage = "Ocurrió un error al registrar tu información, inténtalo nuevamente.";
            public const string SendCodeByMailMessage = "Un momento, estamos enviado tu información por correo.";
            public const string SendCodeByMobileMessage = "Un momento, estamos enviado tu información por SMS.";
            public const string ValidateStartSessionCodeMessage = "Un momento, estamos validando tu información.";
            public const string ValidateStateCityMessage = "No olvides seleccionar el Departamento y la Ciudad.";
            public const string SaveDataRegisterMessage = "Un momento, estamos registrando tu información.";
            public const string ValidateIdentificationErrorMessage = "No olvides seleccionar el Tipo de Documento e ingresar el Número de Identificación";
            public const string ChangeDefaultStateAndCityMessage = "Vas a cambiar de Departamento o Ciudad y esto recarga la tienda. Deseas continuar? ";
            public const string TakePhotoErrorMessage = "No se tomó la foto.";
            public const string SelectFileErrorMessage = "No se cargó el archivo.";
            /// <summary>
            /// The text tells the user that only images or PDF files are accepted. The actual
            /// file-type check lies outside this class.
            /// </summary>
            public const string SelectFileInvalidFileTypeMessage = "El tipo de archivo seleccionado es inválido, solo se permiten imágenes o archivos PDF.";
            public const string ExistPhotoMessage = "Ya habías tomado una foto. Deseas tomarla otra vez?";
            public const string ExistFileMessage = "Ya habías cargado un archivo. Deseas cargarlo otra vez?";
            /// <summary>
            /// These validation texts name the required attachments: a storefront photo, a supplier
            /// invoice photo, the RUT as a photo or PDF, the ID card photo, and the certificate.
            /// </summary>
            public const string EstablishmentPhotoValidationMessage = "No olvide tomar una foto de la fachada de su establecimiento.";
            public const string InvoicePhotoValidationMessage = "No olvide tomar una foto de una factura de un proveedor donde se indique el nombre del establecimiento, el Nit/Cédula y dirección.";
            public const string RutFileValidationMessage = "No olvide tomar una foto o seleccionar un archivo PDF de su Rut.";
            public const string CustomerPendingValidationMessage = "Su cuenta está en revisión por la compañía y una vez aprobada le enviaremos un correo electrónico y mensaje de texto";
            public const string DeletePhotoMessage = "Vas a eliminar la foto. Deseas continuar?";
            public const string IdentificationPhotoValidationMessage = "No olvide tomar una foto de su cédula de ciudadanía.";
            public const string AssociationFileValidationMessage = "No olvide tomar una foto o adjuntar un archivo de tu certificado.";
        }
        public static class RememberMyPassword
        {
            public const string Title = "Recordar Contraseña";
            public const string UsernameMessage = "Por favor escribe el nombre de usuario.";
            public const string SendingErrorMessage = "Ocurrió un error al enviar la contraseña.";
        }
        public static class RememberMyUser
        {
            public const string Title = "Recordar Usuario";
            public const string MobileNumberMessage = "Por favor escribe el número de celular.";
            public const string SendingErrorMessage = "Ocurrió un error al enviar el usuario.";
            /// <summary>
            /// This text is identical to Register.TermsSelectedErrorMessage but is a separate
            /// constant.
            /// </summary>
            public const string TermsSelectedErrorMessage = "No olvides aceptar los Términos y Condiciones.";
        }
        public static class Security
        {
            public const string AlertTitle = "Seguridad";
            /// <summary>
            /// These texts cover changing the password from the security screen. They handle empty
            /// fields, a confirmation that does not match, a new password equal to the current one,
            /// and a wrong current password. A successful change tells the user to sign in again.
            /// </summary>
            public const string ErrorEnterCurrentPassword = "Debes ingresar la contraseña actual, la nueva contraseña y la confirmación.";
            public const string ErrorPasswordNotSame = "La nueva contraseña no es igual a la confirmación.";
            public const string QuestionChangePassword = "Vas a cambiar la contraseña, deseas continuar?";
            public const string ErrorPasswordNotUpdated = "Ocurrió un error actualizando la contraseña, por favor inténtalo nuevamente.";
            public const string ChangePasswordSuccessful = "La contraseña se ha actualizado. Debes autenticarte nuevamente.";
            public const string PasswordEqualValidationMessage = "La nueva contraseña no puede ser igual a la contraseña actual.";
            public const string ErrorPasswordCurrentNotMatchMessage = "La contraseña actual es incorrecta, por favor inténtalo nuevamente.";

        }
        public static class SignUpManage
        {
            public const string Title = "Gestiona tu Cuenta";
        }
        public static class UpdateCustomerInformation
        {
            public const string Title = "Actualizar Información";
            public const string AlertTitle = "Actualizar Información";
            /// <summary>
            /// Validation and result texts for editing customer data. Email, phone and mobile
            /// format errors each get their own message.
            /// </summary>
            public const string AllFieldsRequired = "Por favor ingresa todos los campos.";
            public const string EmailFormatError = "El correo electrónico no es válido, por favor verifica tu correo.";
            public const string PhoneFormatError = "El número de teléfono no es válido, por favor verifícalo.";
            public const string MobileFormatError = "El número móvil no es válido, por favor verifícalo.";
            public const string SuccessfulUpdate = "Actualizado exitoso.";
            public const string UpdateExceptionMessage = "Algo pasó actualizando tu información. inténtalo nuevamente.";
        }

        public static class VerifyAccount
        {
            /// <summary>
            /// This text matches ChangePassword.VerificationAlertTitle but is defined separately
            /// here.
            /// </summary>
            public const string AlertTitle = "Verificación de cuenta";
            public const string VerifyCodeEmptyMessage = "Olvidaste ingresar el código.";
            public const string ExceptionMessage = "Algo pasó al momento de procesar la información. Inténtalo nuevamente.";
            public const string SendCodeByMailMessage = "Un momento, estamos enviando tu información por correo.";
            public const string SendCodeByMobileMessage = "Un momento, estamos enviando tu información por SMS.";
            public const string VerifyCodeFailureMessage = "El código que ingresaste es incorrecto, por favor inténtalo nuevamente.";
            public const string VerifyCodeErrorMessage = "Ocurrió un error al validar tu código, por favor inténtalo nuevamente.";
            public const string VerifySuccessMessage = "El código se ha validado satisfactoriamente.";
            /// <summary>
            /// Unlike VerifyAccountConsultingUser.ReSendCodeMessage, which mentions email only,
            /// this resend notice mentions phone or email.
            /// </summary>
            public const string ReSendCodeMessage = "Hemos enviado un nuevo código a tu celular o correo.";
            public const string MobileNumberValidationMessage = "El número de celular es incorrecto, por favor inténtalo nuevamente.";
            public const string EmailValidationMessage = "El correo es incorrecto, por favor inténtalo nuevamente.";
        }

        public static class VerifyAccountConsultingUser
        {
            /// <summary>
            /// Every text in this class mentions sending the code by email only, with no SMS
            /// variant. VerifyButtonText is the caption for the submit button.
            /// </summary>
            public const string MessageText = "Te enviaremos un código de verificación por medio de correo para validar tu identidad.";
            public const string CompletedMessageText = "Hemos enviado un código de verificación a tu cuenta de correo.";
            public const string VerifyButtonText = "Verificar";
            public const string ReSendCodeMessage = "Hemos enviado un nuevo código a tu correo.";
        }
    }
}
