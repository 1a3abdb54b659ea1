/*
 * Finds this device's IPv4 address on its network and the local address it uses to reach the API
 * server. Neither method throws. Any exception is stored on the returned DeviceIPAddress, which
 * sets HasErrors to true and leaves IPAddress null.
 */
using System.Net;
using System.Net.Sockets;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Network.Entity;

namespace Evmeria.Core.Network.Helper
{
    public static class DeviceHelper
    {
        /// <summary>
        /// The device's own IPv4 address on its network.
        /// </summary>
        public static DeviceIPAddress GetLocalIP()
        {
            var result = new DeviceIPAddress { Type = "Local" };
            try
            {
                var addresses = Dns.GetHostAddresses(Dns.GetHostName()).Where(a => a.AddressFamily == AddressFamily.InterNetwork).ToList();
                result.IPAddress = (addresses.FirstOrDefault(a => !IPAddress.IsLoopback(a)) ?? addresses.FirstOrDefault() ?? IPAddress.Loopback).ToString();
            }
            catch (System.Exception exception)
            {
                result.Exception = exception;
            }

            return result;
        }

        /// <summary>
        /// The address the device leaves from on its way to the default server.
        /// </summary>
        public static async Task<DeviceIPAddress> GetRemoteIPAsync()
        {
            var result = new DeviceIPAddress { Type = "Remote" };
            try
            {
                var server = new Uri(ApiHelper.GetApiUrl());
                // First throws when the host resolves to no address, and the catch below records
                // that exception.
                var serverAddress = (await Dns.GetHostAddressesAsync(server.Host)).First();
                // Connecting a UDP socket sends no packet; it only makes the system choose a
                // route, whose local end is read next.
                using var socket = new Socket(serverAddress.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
                await socket.ConnectAsync(serverAddress, server.Port);
                result.IPAddress = ((IPEndPoint)socket.LocalEndPoint!).Address.ToString();
            }
            catch (System.Exception exception)
            {
                result.Exception = exception;
            }

            return result;
        }
    }
}
