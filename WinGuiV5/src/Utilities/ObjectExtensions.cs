namespace WinGuiV5.Utilities
{
	using System;
	using System.Collections.Generic;
	using Google.Protobuf;
	using Zenlavo.AsyncCore.ManagedWrapper;

	/// <summary>
	/// ObjectExtension class<br></br>
	/// Contains all the extension functions for the object class<br></br>
	/// • Let(), 2 overloads - Calls the given action passed to it as a parameter, and passes the object itself<br></br>
	/// • Also() - Similar to Let, but it always returns with the param object<br></br>
	/// • TakeIf() - Returns with the param object if the given predicate is true<br></br>
	/// • Handle() - Handles ProtoWrapper based result <br></br>
	/// </summary>
	internal static class ObjectExtensions
	{
		/// <summary>
		/// Extension for calling the function passed in the parameter on the given object
		/// </summary>
		/// <typeparam name="T">The object's type</typeparam>
		/// <typeparam name="TR">The return type of f</typeparam>
		/// <param name="self">The object to pass to f</param>
		/// <param name="f">The function to call</param>
		/// <returns>Result of the call to f (type TR)</returns>
		// ReSharper disable once UnusedMember.Global
		public static TR Let<T, TR>(this T self, Func<T, TR> f) => f(self);

		/// <summary>
		/// Extension for performing the given action on the object
		/// </summary>
		/// <typeparam name="T">The object's type</typeparam>
		/// <param name="self">The object to pass to f</param>
		/// <param name="f">The action to call</param>
		// ReSharper disable once UnusedMember.Global
		// ReSharper disable once UnusedMember.Local
		public static void Let<T>(this T self, Action<T> f) => f(self);

		/// <summary>
		/// Calls the action on the object, and returns itself
		/// </summary>
		/// <typeparam name="T">The object type</typeparam>
		/// <param name="self">The object on which to call</param>
		/// <param name="f">The action to call</param>
		/// <returns>The object itself</returns>
		public static T Also<T>(this T self, Action<T> f)
		{
			// f runs before self is returned, so its side effects are visible to the rest of the
			// chain.
			f(self);
			return self;
		}

		/// <summary>
		/// Takes the object it's called on, if the given predicate is true
		/// </summary>
		/// <typeparam name="T">The object type</typeparam>
		/// <param name="self">The object on which to call</param>
		/// <param name="f">The predicate to check</param>
		/// <returns>The object itself, default(T) otherwise</returns>
		public static T TakeIf<T>(this T self, Predicate<T> f)
		{
			// If the predicate fails, the result is default(T): null for reference types and zero
			// or false for value types. Callers cannot tell a failed check from a genuine default
			// value.
			return f(self) ? self : default(T);
		}

		/// <summary>
		/// Extension method for ProtoWrapper based results
		/// </summary>
		/// <typeparam name="T">ProtoWrapper type</typeparam>
		/// <param name="self">ProtoWrapper instance</param>
		/// <param name="resultHandler">Handler for successful call</param>
		/// <param name="errorHandler">Optional handler for unsuccessful call</param>
		public static void Handle<T>(this ProtoWrapper<T> self, Action<T> resultHandler, Action errorHandler = null) where T : class, IMessage, new()
		{
			// A null Proto counts as failure. The error handler is optional, so a failure without
			// one is silently ignored.
			if (self.Proto != null)
			{
				resultHandler(self.Proto);
			}
			else
			{
				errorHandler?.Invoke();
			}
		}
		/// <summary>
		/// Packs the receiver and the argument into a Tuple, so 1.To("a") gives (1, "a").
		/// </summary>
		public static Tuple<T1, T2> To<T1, T2>(this T1 @this, T2 other)
		{
			return new Tuple<T1, T2>(@this, other);
		}

		/// <summary>
		/// Same as To but yields a KeyValuePair, which suits building dictionaries.
		/// </summary>
		public static KeyValuePair<T1, T2> Pair<T1, T2>(this T1 @this, T2 other)
		{
			return new KeyValuePair<T1, T2>(@this, other);
		}

		/// <summary>
		/// Any exception from the delegate is swallowed and defaultValue is returned. A null
		/// delegate also ends up returning defaultValue, because the resulting exception is caught.
		/// </summary>
		public static T CallSafely<T>(this Func<T> self, T defaultValue = default)
		{
			try
			{
				return self();
			}
			catch (Exception)
			{
				return defaultValue;
			}

		}

		// ReSharper disable once InconsistentNaming
		public static List<T> ToSingleList<T>(this T @this)
		{
			// The value is wrapped even when it is null, giving a list with one null entry.
			return new List<T> { @this };
		}
	}
}
