using Microsoft.Maui.Graphics;

namespace Evmeria.Mobile.Core.Interfaces;

public interface IToastService
{
    /// <summary>
    /// Mostrar mensaje de larga duración
    /// </summary>
    /// <param name="message">Mensaje a mostrar</param>
    Task LongToastAsync(string message);

    /// <summary>
    /// Mostrar mensaje de corta duración
    /// </summary>
    /// <param name="message">Mensaje a mostrar</param>
    Task ShortToastAsync(string message);

    /// <summary>
    /// Mostrar mensaje de larga duración
    /// </summary>
    /// <param name="message">Mensaje a mostrar</param>
    Task LongSnackbarAsync(string message, Color backgroundColor = null, Color textColor = null);

    /// <summary>
    /// Mostrar mensaje de corta duración
    /// </summary>
    /// <param name="message">Mensaje a mostrar</param>
    Task ShortSnackbarAsync(string message, Color backgroundColor = null, Color textColor = null);
}
