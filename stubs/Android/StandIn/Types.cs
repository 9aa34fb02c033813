// Stand-in for Android's class loading from XML (host-only): finds the class an XML tag names, and hands an element's
// attributes to the class's (Context, IAttributeSet) constructor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.StandIn
{
    internal static class Types
    {
        static readonly Dictionary<(string, Type), Type> cache = new Dictionary<(string, Type), Type>();

        /// <summary>The class a tag names: a plain tag is looked up in the given namespaces of the stand-in, a dotted tag
        /// is a full class name among the loaded assemblies (any case). Only classes deriving from <paramref name="root"/> count.</summary>
        public static Type Find(string tag, Type root, params string[] namespaces)
        {
            lock (cache)
            {
                if (cache.TryGetValue((tag, root), out var known))
                {
                    return known;
                }
                Type found;
                if (!tag.Contains('.'))
                {
                    found = namespaces.Select(ns => root.Assembly.GetType(ns + "." + tag)).FirstOrDefault(t => t != null);
                }
                else
                {
                    found = AppDomain.CurrentDomain.GetAssemblies()
                        .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException x) { return x.Types.Where(t => t != null); } })
                        .FirstOrDefault(t => string.Equals(t.FullName, tag, StringComparison.OrdinalIgnoreCase) && root.IsAssignableFrom(t));
                }
                found = found != null && root.IsAssignableFrom(found) && !found.IsAbstract ? found : null;
                cache[(tag, root)] = found;
                return found;
            }
        }

        /// <summary>Creates an inflated class through its (Context, IAttributeSet) constructor, else (Context).</summary>
        public static T Create<T>(Type type, Android.Content.Context context, XElement element)
        {
            var ctor = type.GetConstructor(new[] { typeof(Android.Content.Context), typeof(Android.Util.IAttributeSet) });
            try
            {
                return ctor != null
                    ? (T)ctor.Invoke(new object[] { context, new XmlAttributes(element) })
                    : (T)Activator.CreateInstance(type, context);
            }
            catch (TargetInvocationException x)
            {
                throw new InvalidOperationException("Binary XML: error inflating class " + element.Name.LocalName, x.InnerException);
            }
        }

        /// <summary>An android:name attribute of an element.</summary>
        public static string Attr(XElement e, string name) => (string)e.Attribute(ResourceTable.AndroidNs + name);
    }

    /// <summary>The attributes of an XML element, as a view or preference constructor receives them.</summary>
    internal sealed class XmlAttributes : Java.Lang.Object, Android.Util.IAttributeSet
    {
        readonly XElement element;

        public XmlAttributes(XElement element)
        {
            this.element = element;
        }

        public override string ToString() => element.ToString();
    }
}
