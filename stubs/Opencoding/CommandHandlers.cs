// Stand-in for the Opencoding console's command handler system (not served by any registry):
// RegisterCommandHandlers keeps each [CommandHandler] method (of an object: its instance methods,
// bound to it; of a Type: its static ones); Execute(line) calls one by name with the
// space-separated arguments converted to the method's parameter types.
// CommandHandlers sits in the global namespace, not in Opencoding.CommandHandlerSystem: src also
// names a namespace Opencoding.CommandHandlerSystem.CommandHandlers in a using line, and one
// assembly can't hold a namespace and a class of the same full name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

public static class CommandHandlers
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

    static readonly Dictionary<string, List<KeyValuePair<object, MethodInfo>>> _handlers =
        new Dictionary<string, List<KeyValuePair<object, MethodInfo>>>(StringComparer.OrdinalIgnoreCase);

    public static IEnumerable<string> Names
    {
        get { return _handlers.Keys.OrderBy(n => n); }
    }

    public static void RegisterCommandHandlers(object target)
    {
        Register(target, target.GetType().GetMethods(Any | BindingFlags.Instance));
    }

    public static void RegisterCommandHandlers(Type type)
    {
        Register(null, type.GetMethods(Any | BindingFlags.Static));
    }

    // Calls the named handler; gives back its result ("OK" for void) or a text starting "Error:".
    public static string Execute(string line)
    {
        var words = (line ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        List<KeyValuePair<object, MethodInfo>> overloads;
        if (words.Length == 0 || !_handlers.TryGetValue(words[0], out overloads))
        {
            return "Error: unknown command " + (words.Length == 0 ? string.Empty : words[0]);
        }
        var args = words.Skip(1).ToArray();
        string lastError = "no overload takes " + args.Length + " argument(s)";
        foreach (var handler in overloads)
        {
            object[] values;
            if (!TryConvert(handler.Value.GetParameters(), args, out values, ref lastError))
            {
                continue;
            }
            object result;
            try
            {
                result = handler.Value.Invoke(handler.Key, values);
            }
            catch (TargetInvocationException e)
            {
                // The console logs a failing command and goes on.
                UnityEngine.Debug.LogException(e.InnerException);
                return "Error: " + words[0] + ": " + e.InnerException.Message;
            }
            return handler.Value.ReturnType == typeof(void) ? "OK" : Convert.ToString(result, CultureInfo.InvariantCulture);
        }
        return "Error: " + words[0] + ": " + lastError;
    }

    static void Register(object target, IEnumerable<MethodInfo> methods)
    {
        foreach (var method in methods.Where(m => m.IsDefined(typeof(Opencoding.CommandHandlerSystem.CommandHandlerAttribute), true)))
        {
            List<KeyValuePair<object, MethodInfo>> overloads;
            if (!_handlers.TryGetValue(method.Name, out overloads))
            {
                _handlers[method.Name] = overloads = new List<KeyValuePair<object, MethodInfo>>();
            }
            // Registering again (a new instance, a second Start) replaces the earlier binding.
            overloads.RemoveAll(h => h.Value == method);
            overloads.Add(new KeyValuePair<object, MethodInfo>(target, method));
        }
    }

    static bool TryConvert(ParameterInfo[] parameters, string[] args, out object[] values, ref string error)
    {
        values = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            var parameter = parameters[i];
            if (parameter.IsDefined(typeof(ParamArrayAttribute), false))
            {
                var elementType = parameter.ParameterType.GetElementType();
                var rest = Array.CreateInstance(elementType, Math.Max(0, args.Length - i));
                for (int j = 0; j < rest.Length; j++)
                {
                    object item;
                    if (!TryParse(args[i + j], elementType, out item, ref error))
                    {
                        return false;
                    }
                    rest.SetValue(item, j);
                }
                values[i] = rest;
                return true;
            }
            if (i >= args.Length)
            {
                if (!parameter.HasDefaultValue)
                {
                    return false;
                }
                values[i] = parameter.DefaultValue;
                continue;
            }
            if (!TryParse(args[i], parameter.ParameterType, out values[i], ref error))
            {
                return false;
            }
        }
        return args.Length <= parameters.Length;
    }

    static bool TryParse(string text, Type type, out object value, ref string error)
    {
        value = null;
        try
        {
            if (type == typeof(string))
            {
                value = text;
            }
            else if (type.IsEnum)
            {
                value = Enum.Parse(type, text, true);
            }
            else if (type == typeof(bool) && (text == "1" || text == "0"))
            {
                value = text == "1";
            }
            else if (type.IsPrimitive || type == typeof(decimal))
            {
                value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            else
            {
                error = "can't read a " + type.Name + " from text";
                return false;
            }
            return true;
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
        {
            error = "'" + text + "' is not a " + type.Name;
            return false;
        }
    }
}
