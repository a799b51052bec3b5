// Stand-in for the host program that loads .NET network modules (the real host is not part of
// this repository). It creates the module's [PSPClass] class, hands it this host link through
// SetModuleBase, calls one [PSPMethod] method by name with one argument string and prints the int.
// Usage: NetModuleHost <module.dll> <Method> "<argument string>" [NAME=value ...]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using EltaVel;

namespace NetModuleHost
{
	public class Host : INetModuleBase
	{
		public readonly Dictionary<string, string> Variables = new Dictionary<string, string>();
		public readonly Dictionary<string, Dictionary<string, string>> Maps = new Dictionary<string, Dictionary<string, string>>();

		public int Substitute(string TextIn, ref string TextOut)
		{
			TextOut += Substitute(TextIn);
			return 0;
		}

		public string Substitute(string TextIn)
		{
			string value;
			return Variables.TryGetValue(TextIn, out value) ? value : TextIn;
		}

		public int CallFunction(string FuncName, string Arg)
		{
			if (FuncName == "___Errlog")
			{
				Console.Error.WriteLine(Arg);
				return 0;
			}
			if (FuncName != "___Map")
				return 1;
			string[] words = Arg.Split(new[] { ' ' }, 3);
			if (words.Length == 2 && words[0] == "create")
			{
				Maps[words[1]] = new Dictionary<string, string>();
				return 0;
			}
			int equals = words.Length == 3 ? words[2].IndexOf('=') : -1;
			if (words[0] != "set" || equals < 0 || !Maps.ContainsKey(words[1]))
				return 1;
			Maps[words[1]][words[2].Substring(0, equals)] = words[2].Substring(equals + 1);
			return 0;
		}

		/// <summary>Creates the [PSPClass] class of the assembly and hands it this host.</summary>
		public object Load(Assembly module)
		{
			Type type = module.GetTypes().First(t => t.IsDefined(typeof(PSPClassAttribute), false));
			object instance = Activator.CreateInstance(type);
			type.InvokeMember("SetModuleBase", BindingFlags.InvokeMethod, null, instance, new object[] { this });
			return instance;
		}

		public int Call(object instance, string method, string arg)
		{
			MethodInfo info = instance.GetType().GetMethod(method);
			if (info == null || !info.IsDefined(typeof(PSPMethodAttribute), false))
				throw new MissingMethodException(instance.GetType().Name, method);
			return (int)info.Invoke(instance, new object[] { arg });
		}

		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.Error.WriteLine("usage: NetModuleHost <module.dll> <Method> \"<argument string>\" [NAME=value ...]");
				return 2;
			}
			var host = new Host();
			foreach (string pair in args.Skip(3))
			{
				int equals = pair.IndexOf('=');
				host.Variables[pair.Substring(0, equals)] = pair.Substring(equals + 1);
			}
			object instance = host.Load(Assembly.LoadFrom(args[0]));
			Console.WriteLine("result: " + host.Call(instance, args[1], args[2]));
			foreach (var map in host.Maps)
			{
				Console.WriteLine("map " + map.Key + ":");
				foreach (var entry in map.Value)
					Console.WriteLine("  " + entry.Key + "=" + entry.Value);
			}
			return 0;
		}
	}
}
