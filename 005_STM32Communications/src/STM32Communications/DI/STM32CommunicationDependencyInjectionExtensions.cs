/*
 * Registers the library's HID, STM32, protobuf broker and Bluetooth bridge services, together with
 * its message handlers, in a Microsoft dependency-injection container. Each one is a singleton, so
 * everything resolved from the container shares one instance of each.
 */
using Microsoft.Extensions.DependencyInjection;
using STM32Communications.Hid.Interfaces;
using STM32Communications.HidInterface;
using STM32Communications.HidInterface.Implementations;
using STM32Communications.HidInterface.Interfaces;
using STM32Communications.STM32.Interfaces;

namespace STM32Communications.DI
{
    public static class STM32CommunicationDependencyInjectionExtensions { 
        public static IServiceCollection RegisterSTM32CommunicationsLibServices(this IServiceCollection services)
        {
            services.AddSingleton<IHidProtobufDeviceFactory, HidProtobufDeviceFactory>();
            services.AddSingleton<ISTM32Manager, STM32Interface>();
            services.AddSingleton<IHidProtobuf, HidProtobuf>();
            services.AddSingleton<IProtobufMessageBroker, HidProtobufBroker>();
            services.AddSingleton<IBluetoothHidProtobuf, BluetoothHidBridge>();

            // These nine registrations share one service type. Resolving
            // IEnumerable<IMessageHandler> gives all of them in this order, while resolving a
            // single IMessageHandler gives only the last one registered.
            services.AddSingleton<IMessageHandler, Braille2QwertyHandler>();
            services.AddSingleton<IMessageHandler, StmUtilsMessageHandler>();
            services.AddSingleton<IMessageHandler, VersionInfoProtobufMessage>();
            services.AddSingleton<IMessageHandler, SerialNumberMessageHandler>();
            services.AddSingleton<IMessageHandler, StateMessageHandler>();
            services.AddSingleton<IMessageHandler, NrfBleConnectionHandler>();
            services.AddSingleton<IMessageHandler, SerialNumberHandler>();
            services.AddSingleton<IMessageHandler, NrfUpdateHandler>();
            services.AddSingleton<IMessageHandler, FirmwareVersionCommand>();
            
            // Returning the same collection lets callers chain further registrations.
            return services;
        }
    }
}
