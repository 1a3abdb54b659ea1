using Evmeria.Mobile.Core.Entity;

namespace Evmeria.Mobile.Core.Interfaces;

public interface IPushNotificationService
{
    Task AddRegistrationAsync(PushNotificationSettings pushNotificationSettings);

    /// <summary>
    /// Inicializa el servicio de notificaciones push
    /// </summary>
    /// <param name="pushNotificationSettings">Configuración del servicio de notificaciones</param>
    void Init(PushNotificationSettings pushNotificationSettings);
}
