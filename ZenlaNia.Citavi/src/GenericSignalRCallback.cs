using System;

namespace ZenlaNia.Citavi;

/// <summary>
/// Represents an abstract base class for a SignalR callback mechanism.
/// </summary>
public abstract class GenericSignalRCallback
{
	/// <summary>
	/// Gets or sets the delegate used to evaluate whether the callback should be executed.
	/// If the delegate is null, the callback is treated as always executable.
	/// If the delegate returns false, the callback should not be executed for the current message.
	/// </summary>
	public Func<object, bool> CanExecute { get; set; }

	/// <summary>
	/// Executes the callback logic associated with the specific implementation of the SignalR callback.
	/// </summary>
	/// <remarks>
	/// This method should be overridden by derived classes to define the actions performed when the callback is invoked.
	/// It may include tasks such as updating states, invoking other methods, or processing received messages.
	/// </remarks>
	public abstract void Execute();

	/// <summary>
	/// Registers a callback for a specific SignalR message key.
	/// </summary>
	/// <param name="messageKey">The unique key associated with the message to listen for.</param>
	/// <returns>A <see cref="Guid"/> representing the unique identifier of the registered callback.</returns>
	/// <remarks>
	/// This method is responsible for establishing the linkage between a specific message key and the associated callback implementation.
	/// </remarks>
	public abstract Guid Register(string messageKey);

	/// <summary>
	/// Sets the parameter for the current SignalR callback instance. This parameter is typically used to capture or store
	/// data received from a SignalR message to be processed later by the callback's logic.
	/// </summary>
	/// <param name="parameter">The parameter to be assigned to the SignalR callback. It should be of a type compatible with the callback's expected input.</param>
	public abstract void SetParameter(object parameter);

	/// <summary>
	/// Unregisters a SignalR callback associated with the specified callback identifier.
	/// </summary>
	/// <param name="callbackId">The unique identifier of the callback to be unregistered.</param>
	/// <returns>
	/// True if the callback was found and successfully unregistered; false if the callback was not found.
	/// </returns>
	/// <remarks>
	/// Use this method to remove a previously registered SignalR callback from the callback registry.
	/// </remarks>
	public bool Unregister(Guid callbackId) => GenericSignalRCallbackFactory.Unregister(callbackId);
}

/// <summary>
/// Represents a mechanism for handling SignalR callbacks with a parameter of a specific type.
/// </summary>
/// <typeparam name="T">The type of the parameter associated with the SignalR callback.</typeparam>
public class GenericSignalRCallback<T> : GenericSignalRCallback
{
	/// <summary>
	/// Gets the callback handler that processes the specified parameter of type T.
	/// </summary>
	public Action<T> CallbackHandler { get; private set; }

	/// <summary>
	/// Gets the parameter of the specified type T used in the SignalR callback.
	/// </summary>
	public T Parameter { get; private set; }

	/// <summary>
	/// A null handler is allowed. Execute then does nothing, and Register passes the null on.
	/// </summary>
	public GenericSignalRCallback(Action<T> callbackHandler) => CallbackHandler = callbackHandler;

	/// <summary>
	/// This runs with whatever was last given to SetParameter, or with default(T) if SetParameter
	/// was never called.
	/// </summary>
	public override void Execute() => CallbackHandler?.Invoke(Parameter);

	/// <summary>
	/// The handler is registered together with CanExecute. This instance's Parameter is not
	/// passed to the factory here.
	/// </summary>
	public override Guid Register(string messageKey) => GenericSignalRCallbackFactory.Register<T>(messageKey, CallbackHandler, CanExecute);

	/// <summary>
	/// This is a direct cast, so a value of another type throws InvalidCastException. A null is
	/// accepted only when T is a reference or nullable type.
	/// </summary>
	public override void SetParameter(object parameter) => Parameter = (T)parameter;
}
