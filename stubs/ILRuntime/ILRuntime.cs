// Stand-in for ILRuntime, which no registry serves: instead of interpreting the hot-fix assembly, the
// AppDomain reads it and its symbols with Mono.Cecil, loads it into the runtime and reaches its types and
// methods through reflection. Delegate and adaptor registrations are recorded, as there is no
// interpreter to hand them to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace ILRuntime.CLR.Method
{
    public interface IMethod { }
}

namespace ILRuntime.CLR.TypeSystem
{
    public interface IType
    {
        Type ReflectionType { get; }
        IMethod GetMethod(string name, int paramCount);
    }
}

namespace ILRuntime.Runtime.Enviorment
{
    class ILMethod : IMethod
    {
        internal readonly MethodInfo info;
        internal ILMethod(MethodInfo info) { this.info = info; }
    }

    class ILType : IType
    {
        public ILType(Type type) { ReflectionType = type; }
        public Type ReflectionType { get; }

        public IMethod GetMethod(string name, int paramCount)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            MethodInfo m = ReflectionType.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == paramCount);
            return m == null ? null : new ILMethod(m);
        }
    }

    public abstract class CrossBindingAdaptor
    {
        public abstract Type BaseCLRType { get; }
        public virtual Type[] BaseCLRTypes { get { return null; } }
    }

    public class DelegateManager
    {
        /// <summary>The delegate types registered, in order.</summary>
        public readonly List<Type> Registered = new List<Type>();
        /// <summary>The convertors registered, by the delegate type that they make.</summary>
        public readonly Dictionary<Type, Func<Delegate, Delegate>> Convertors = new Dictionary<Type, Func<Delegate, Delegate>>();

        public void RegisterMethodDelegate<T1>() { Registered.Add(typeof(Action<T1>)); }
        public void RegisterFunctionDelegate<TResult>() { Registered.Add(typeof(Func<TResult>)); }
        public void RegisterDelegateConvertor<T>(Func<Delegate, Delegate> action) { Convertors[typeof(T)] = action; }
    }

    public class AppDomain
    {
        public DelegateManager DelegateManager { get; } = new DelegateManager();
        /// <summary>The adaptors registered, by each CLR type that they adapt.</summary>
        public readonly Dictionary<Type, CrossBindingAdaptor> CrossBindingAdaptors = new Dictionary<Type, CrossBindingAdaptor>();
        public Dictionary<string, IType> LoadedTypes { get; } = new Dictionary<string, IType>();

        public void LoadAssembly(Stream stream, Stream symbol, ISymbolReaderProvider symbolReader)
        {
            MemoryStream dll = new MemoryStream(), pdb = new MemoryStream();
            stream.CopyTo(dll);
            symbol.CopyTo(pdb);
            dll.Position = pdb.Position = 0;
            using (ModuleDefinition module = ModuleDefinition.ReadModule(dll, new ReaderParameters { ReadSymbols = true, SymbolStream = pdb, SymbolReaderProvider = symbolReader }))
            {
                if (!module.HasSymbols) throw new BadImageFormatException("No symbols for " + module.Name);
            }
            Assembly assembly = Assembly.Load(dll.ToArray(), pdb.ToArray());
            foreach (Type t in assembly.GetTypes())
                LoadedTypes[t.FullName] = new ILType(t);
        }

        public void RegisterCrossBindingAdaptor(CrossBindingAdaptor adaptor)
        {
            foreach (Type t in adaptor.BaseCLRTypes ?? new[] { adaptor.BaseCLRType })
                CrossBindingAdaptors[t] = adaptor;
        }

        public object Instantiate(string type)
        {
            // This stub returns a real object of the loaded type, made by Activator, so the type
            // needs a parameterless constructor; ILRuntime returns an ILTypeInstance that its
            // interpreter runs.
            return Activator.CreateInstance(LoadedTypes[type].ReflectionType);
        }

        public object Invoke(IMethod m, object instance, params object[] p)
        {
            try { return ((ILMethod)m).info.Invoke(instance, p); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
    }
}
