/*
 * A monitoring service contract: Init, then TrackEvent records named events with Parameters.
 */
using Evmeria.Core.Shared;

namespace Evmeria.Mobile.Core.Interfaces;

public interface IMonitoringService
{
    void Init();

    void TrackEvent(string name, Parameters parameters);
}
