/*
 * Turns a typed text line into a call on one of a shell object's public methods, using reflection
 * to find the commands and to convert each word to the parameter's type. InitializeConverters
 * fills a static list of System.Convert methods taking one string. Setting Shell then scans the
 * shell's own string-returning methods, pairs each parameter with a converter, and rejects
 * commands that lack Description attributes or clash by name and parameter count. ExecuteCommand
 * splits the line, picks a method by name and argument count, converts the arguments and invokes
 * it. Failures and help requests get syntax text built from the descriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Ingest.Services.RemoteControl
{
    internal class ShellCommandParser<TShell>
    {
        #region Fields

        /// <summary>
        /// Shared by every parser of the same TShell, since a static field in a generic class
        /// exists once per closed type. It stays null until InitializeConverters runs, and
        /// CheckMethods reads it without a null check, so that call must come before Shell is set
        /// when any command has parameters.
        /// </summary>
        private static List<KeyValuePair<object, MethodInfo>> m_Converters;

        /// <summary>
        /// The object whose methods are the commands; it is also the invoke target for its own
        /// Convert fallbacks.
        /// </summary>
        private TShell m_Shell;
        /// <summary>
        /// Each command method paired with one converter per parameter, in parameter order. A
        /// converter's key is the invoke target: null for static Convert methods, the shell for
        /// its own "Convert" methods.
        /// </summary>
        private List<KeyValuePair<MethodInfo, List<KeyValuePair<object, MethodInfo>>>> m_Methods;
        #endregion

        /// <summary>
        /// Fills the converter list once, so later calls return at the first check. Each
        /// System.Convert method with exactly one string parameter is kept with a null key, because
        /// Convert's methods are static and Invoke needs no target for them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void InitializeConverters()
        {
      if (ShellCommandParser<TShell>.m_Converters != null) return;
      ShellCommandParser<TShell>.m_Converters = new List<KeyValuePair<object, MethodInfo>>();
      MethodInfo[] methods = typeof(Convert).GetMethods();
      foreach (MethodInfo info in methods)
      {
        if (!(info.ReturnType == (Type) null))
        {
          ParameterInfo[] parameters = info.GetParameters();
         if (parameters != null &&   parameters.Length == 1 &&  parameters[0].ParameterType.Equals(typeof (string)))
            ShellCommandParser<TShell>.m_Converters.Add(new KeyValuePair<object, MethodInfo>((object) null, info));
        }
      }
    }

        #region Properties
        public TShell Shell
        {
            [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_Shell; }
            // Setting the shell rebuilds the command table from its runtime type, so a subclass's
            // own methods are used rather than TShell's. m_Shell is replaced before CheckMethods
            // runs, so a validation exception leaves the new shell stored with a partly built
            // table.
            [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_Shell = value;
                CheckMethods(m_Shell.GetType());
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds m_Methods from scratch. Only public methods returning string and declared on the
        /// type itself qualify, so inherited members such as Object.ToString are excluded. If the
        /// shell overrides one of them, it becomes a command and then needs descriptions like any
        /// other. A method whose parameters cannot all be converted is dropped silently; the other
        /// checks throw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckMethods(Type type)
        {
            m_Methods = new List<KeyValuePair<MethodInfo, List<KeyValuePair<object, MethodInfo>>>>();
            MethodInfo[] methods = type.GetMethods();
            foreach (MethodInfo methodInfo in methods)
            {
                MethodInfo method = methodInfo;
                if (method.ReturnType.Equals(typeof(string)) && method.DeclaringType.Equals(type))
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    List<KeyValuePair<object, MethodInfo>> converters = new List<KeyValuePair<object, MethodInfo>>();
                    if (parameters != null && parameters.Length != 0)
                    {
                        Array.ForEach(parameters, parameterInfo =>
                        {
                            // Take the first System.Convert method whose return type equals the
                            // parameter type. When none matches, fall back to a public "Convert"
                            // method on the shell that takes a string first.
                            KeyValuePair<object, MethodInfo> keyValuePair1 = m_Converters.Find(_converter => _converter.Value.ReturnType.Equals(parameterInfo.ParameterType));
                            if (keyValuePair1.Value != (MethodInfo)null)
                            {
                                converters.Add(keyValuePair1);
                            }
                            else
                            {
                                // Searches the same public method array, so a fallback Convert
                                // must be public and declared on the shell type; it is stored with
                                // m_Shell as its invoke target.
                                MethodInfo info = Array.Find(methods, _info =>
                                {
                                    if (_info.ReturnType.Equals(parameterInfo.ParameterType) && _info.Name.Equals("Convert"))
                                    {
                                        ParameterInfo[] transitParameters = _info.GetParameters();
                                        if (transitParameters != null && transitParameters.Length != 0 && transitParameters[0].ParameterType.Equals(typeof(string)))
                                            return true;
                                    }
                                    return false;
                                });
                                if (info != (MethodInfo)null)
                                    converters.Add(new KeyValuePair<object, MethodInfo>(m_Shell, info));
                            }
                        });
                        // A parameter left without a converter makes the counts differ, and
                        // continue drops the whole method from the table without an error.
                        if (converters.Count != parameters.Length)
                            continue;
                    }

          // ExecuteCommand selects by name and argument count, so overloads are accepted only when
          // their parameter counts differ. Two methods with the same name and the same count throw
          // here.
          if (!m_Methods.TrueForAll(  command =>  {
            if (command.Key.Name.Equals(method.Name) && command.Key.GetParameters().Length.Equals(parameters.Length))
              return false;
            return true;
          }))
          {
            Exception exception = new Exception(type.Name + ":Method " + method.Name +
                                                " has overload. Non overloaded version has to be provided.");
            throw exception;
          }
          // The method and every parameter need a Description, because the help builders read
          // index 0 of these attributes without checking.
          if (method.GetCustomAttributes(typeof(DescriptionAttribute), false).Length ==
              0)
          {
            Exception exception = new Exception(type.Name + ":Method " + method.Name + " has no description.");
            throw exception;
          }
          if (parameters.Length != 0)
          {
            if (!Array.TrueForAll(parameters, _info => _info.GetCustomAttributes(typeof(DescriptionAttribute), false).Length > 0))
            {
              Exception exception = new Exception(type.Name + ":Method " + method.Name +" parameter has no description.");
              throw exception;
            }
          }
          // Sorts the entries added so far by name, case-insensitively, before appending the
          // current one; help output follows this list's order.
          m_Methods.Sort((cmdX, cmdY) => string.Compare(cmdX.Key.Name, cmdY.Key.Name, true));
          m_Methods.Add(new KeyValuePair<MethodInfo, List<KeyValuePair<object, MethodInfo>>>(method, converters));
        }
        }
    }

        /// <summary>
        /// Returns null when there is no shell, the line is empty or all spaces, or the name
        /// matches nothing and is not a help request. Otherwise it returns the command's string, a
        /// syntax message or an execution error.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ExecuteCommand(string _command)
        {
            string result = string.Empty;
            if (m_Shell == null)
                return null;
            if (_command == null || _command.Length == 0)
                return null;
            // Runs of spaces collapse here, including inside quotes, because a quoted span is
            // later rejoined with single spaces.
            string[] parts = _command.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts == null || parts.Length == 0)
                return null;
            string command = parts[0];
            List<string> args = new List<string>();
            if (parts.Length > 1)
            {
                var index = 1;
                while (index < parts.Length)
                {
                    // A token starting with a quote opens a span that runs through the first token
                    // ending with a quote, or to the end of the line. For echo "hello   world" x,
                    // the parts are echo, "hello, world" and x. The span covers parts 1 and 2,
                    // rejoins them with one space, and yields the argument hello world, followed
                    // by x.
                    if (parts[index].StartsWith("\""))
                    {
                        int start = index;
                        for (; index < parts.Length; ++index)
                        {
                            if (parts[index].EndsWith("\""))
                            {
                                ++index;
                                break;
                            }
                        }
                        // A single token that opens and closes the quote, such as "abc", forms a
                        // one-token span. A bare quote token has length 1 and gives an empty
                        // argument.
                        var str = string.Join(" ", parts, start, index - start);
                        // Strip the opening quote and, when present, the closing quote from the rejoined span.
                        var text = str.Length > 1 && str.EndsWith("\"") ? str.Substring(1, str.Length - 2) : str.Substring(1);
                        args.Add(text);
                    }
                    else
                    {
                        args.Add(parts[index]);
                        ++index;
                    }
                }
            }
            List<KeyValuePair<KeyValuePair<object, MethodInfo>, string>> keyValuePairList = new List<KeyValuePair<KeyValuePair<object, MethodInfo>, string>>();
            // Matches the name case-insensitively and the converter count against the argument
            // count; for every registered method, the converter count equals its parameter count.
            KeyValuePair<MethodInfo, List<KeyValuePair<object, MethodInfo>>> keyValuePair = m_Methods.Find(_info =>
             {
                 if (_info.Key.Name.Equals(parts[0], StringComparison.OrdinalIgnoreCase) && _info.Value.Count == args.Count)
                     return true;
                 else
                     return false;
             });
            // With no match, a name that exists with another parameter count gets a wrong-syntax
            // reply listing every form of it. Otherwise only the exact words help or ?
            // (case-sensitive) produce help, with per-command text when the first argument names a
            // command.
            if (keyValuePair.Key == (MethodInfo)null)
            {
                string _commandName = GetCommandSyntaxInfo(command);
                if (_commandName != null)
                    return "Error: wrong syntax.\r\n" + _commandName;
                if (command == "help" || command == "?")
                {
                    if (args.Count > 0)
                    {
                        string commandSyntaxInfo = GetCommandSyntaxInfo(args[0]);
                        if (commandSyntaxInfo != null)
                            return commandSyntaxInfo;
                    }
                    return GetSyntaxInfo();
                }
                return null;
            }
            // Pairs each converter with its argument by position; the counts are equal because the
            // lookup required it.
            for (int index = 0; index < keyValuePair.Value.Count; ++index)
                keyValuePairList.Add(new KeyValuePair<KeyValuePair<object, MethodInfo>, string>(keyValuePair.Value[index], args[index]));
            List<object> objectList = new List<object>();
            try
            {
                // Each converter is invoked with the raw string, static ones with a null target.
                // An exception from any of them, such as a number that does not parse, returns the
                // command's usage instead of running it.
                objectList = keyValuePairList.ConvertAll<object>(_arg => _arg.Key.Value.Invoke(_arg.Key.Key, new object[] { _arg.Value }));
            }
            catch (Exception)
            {
                return GetMethodSyntaxError(keyValuePair.Key);
            }
            try
            {
                // Exceptions from the command itself are answered with a fixed message, and their
                // details are discarded.
                result = (string)keyValuePair.Key.Invoke(m_Shell, objectList.ToArray());
            }
            catch (Exception)
            {
                return "Error: Executing command failed.";
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetSyntaxInfo()
        {
            // Each entry is the syntax line, the method's description and a trailing line break;
            // joining with another break leaves a blank line between commands.
            return string.Join("\r\n",  m_Methods.ConvertAll(_command =>
            {
              DescriptionAttribute customAttribute = (DescriptionAttribute) _command.Key.GetCustomAttributes(typeof (DescriptionAttribute), false)[0];
              return GetMethodSyntaxInfo(_command.Key) + "\r\n" + customAttribute.Description + "\r\n";
            }).ToArray());
        }

        [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetCommandSyntaxInfo(string _commandName)
        {
            // Collects every registered form of the name, case-insensitively, so overloads
            // differing in parameter count are all listed. A null result tells callers the name is
            // unknown.
            List<KeyValuePair<MethodInfo, List<KeyValuePair<object, MethodInfo>>>> keyValuePairList = m_Methods.FindAll( _info =>  _info.Key.Name.Equals(_commandName, StringComparison.OrdinalIgnoreCase));
            if (keyValuePairList.Count > 0)
            {
                return string.Join("\r\n", keyValuePairList.ConvertAll(  _overload =>{
                    DescriptionAttribute customAttribute = (DescriptionAttribute) _overload.Key.GetCustomAttributes(typeof (DescriptionAttribute), false)[0];
                    return GetMethodSyntaxInfo(_overload.Key) + "\r\n" + customAttribute.Description + "\r\n";
                }).ToArray());
            }
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetMethodSyntaxInfo(MethodInfo _methodInfo)
        {
            // Gives the name followed by the parameter descriptions in brackets, separated by
            // semicolons. A method Add with parameters described as first and second gives
            // Add[first; second]; a parameterless method gives just its name.
            ParameterInfo[] parameters = _methodInfo.GetParameters();
            if (parameters != null && parameters.Length != 0)
            {
                string[] values = Array.ConvertAll(parameters, _info =>
                {
                    DescriptionAttribute customAttribute = (DescriptionAttribute)_info.GetCustomAttributes(typeof(DescriptionAttribute), false)[0];
                    return customAttribute.Description;
                });
                string str = string.Join("; ", values);
                return _methodInfo.Name + "[" + str + "]";
            }
            else
                return _methodInfo.Name;
        }

        [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetMethodSyntaxError(MethodInfo _methodInfo)
        {
            // Used when an argument fails to convert; it shows only the matched form, not the
            // command's other overloads.
            return "Error: wrong syntax.\r\n" + GetMethodSyntaxInfo(_methodInfo);
        }
        #endregion
    }
}
