/*
 * Builds a full type name from a prefix and a class name, and asks the assembly registered for
 * that prefix to create a serializable object, a parameter instance or an enum type. When that
 * fails, an optional patch factory gets a second try. Prefixes must be registered, one at a time
 * or merged from another factory, before any lookup.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Model
{
	/// <summary>
	/// This factory holds a map of assemblies with prefix names. The <see cref="CreateObject"/>, <see cref="CreateParameter"/> and <see cref="GetEnumType"/>
	/// methods can use the prefix name to choose the right assembly. If no prefix was specified the assembly name of the loaded assemblies is chosen.
	/// </summary>
	public class IPEmotionFactory : IFactory
	{
		private readonly Dictionary<string, Assembly> prefixToAssemblyMap;

		public IPEmotionFactory()
		{
			this.prefixToAssemblyMap = new Dictionary<string, Assembly>();
		}

		private IPatchFactory patchFactory;
		public IPatchFactory PatchFactory
		{
			get { return patchFactory; }
			set { patchFactory = value; }
		}

		public void AddPrefix(string name, Assembly assembly)
		{
			// Dictionary.Add throws ArgumentException when the name is already registered.
			prefixToAssemblyMap.Add(name, assembly);
		}

		public void AddPrefixesOfFactory(IPEmotionFactory factory)
		{
			foreach (var key in factory.prefixToAssemblyMap.Keys)
			{
				Assembly assembly;
				// Prefixes already present here are kept; only missing ones are copied from the
				// other factory.
				if (!this.prefixToAssemblyMap.ContainsKey(key) && factory.prefixToAssemblyMap.TryGetValue(key, out assembly))
					this.prefixToAssemblyMap.Add(key, assembly);
			}
		}

		public ISerializable CreateObject(string prefix, string className)
		{
			Assembly assembly;
			// An unregistered prefix yields null without trying the patch factory.
			if (!this.prefixToAssemblyMap.TryGetValue(prefix, out assembly))
				return null;

			if (prefix == String.Empty)
				prefix = assembly.ManifestModule.ScopeName.Replace(".dll", String.Empty);

			ISerializable iface = null;
			Exception exception = null;
			try
			{
				iface = (ISerializable)assembly.CreateInstance(prefix + "." + className);
			}
			catch (Exception ex)
			{
				exception = ex;
			}
			// CreateInstance returns null for an unknown type and may throw from a failing
			// constructor. In either case the patch factory is tried if one is set, and a caught
			// exception is rethrown only when nothing was created.
			if (iface == null)
			{
				if (PatchFactory == null)
				{
					if (exception != null)
						throw exception;
				}
				else
				{
					iface = (ISerializable)PatchFactory.CreateInstance(prefix, className);
					if (iface == null && exception != null)
						throw exception;
				}
			}
			return iface;
		}

		public Type GetEnumType(string prefix, string enumName)
		{
			Assembly assembly;
			if (!this.prefixToAssemblyMap.TryGetValue(prefix, out assembly))
				return null;

			if (prefix == String.Empty)
				prefix = assembly.ManifestModule.ScopeName.Replace(".dll", String.Empty);

			// Returns null when the assembly has no type with that full name.
			return assembly.GetType(prefix + "." + enumName);
		}

		public Object CreateParameter(string prefix, string className)
		{
			Assembly assembly;
			if (!this.prefixToAssemblyMap.TryGetValue(prefix, out assembly))
				return null;

			if (prefix == String.Empty)
				prefix = assembly.ManifestModule.ScopeName.Replace(".dll", String.Empty);

			Object instance = null;
			Exception exception = null;
			try
			{
				instance = assembly.CreateInstance(prefix + "." + className);
			}
			catch (Exception ex)
			{
				exception = ex;
			}

			// Uses the same fallback as CreateObject, but the result is not cast to ISerializable.
			if (instance == null)
			{
				if (PatchFactory == null)
				{
					if (exception != null)
						throw exception;
				}
				else
				{
					instance = PatchFactory.CreateInstance(prefix, className);
					if (instance == null && exception != null)
						throw exception;
				}
			}
			return instance;
		}
	}
}
