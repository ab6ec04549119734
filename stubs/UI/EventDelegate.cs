// Stand-in for the UI toolkit's EventDelegate: a method found by name on a target script, with its parameter values.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public class Parameter
    {
        public object value;

        public Parameter()
        {
        }

        public Parameter(object value)
        {
            this.value = value;
        }
    }

    public Parameter[] parameters;
    readonly MonoBehaviour target;
    readonly string methodName;
    readonly MethodInfo method;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
        for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
        {
            method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
                | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
        }
        if (method == null) throw new MissingMethodException(target.GetType().Name, methodName);
        parameters = new Parameter[method.GetParameters().Length];
        for (int i = 0; i < parameters.Length; i++) parameters[i] = new Parameter();
    }

    // Same target and method (what RemoveOnFinished matches on).
    internal bool Matches(EventDelegate other)
    {
        return other != null && other.target == target && other.methodName == methodName;
    }

    /// <summary>
    /// Returns nothing in this stub, unlike the UI toolkit's Execute, which returns a bool telling
    /// whether the delegate could be run.
    /// </summary>
    public void Execute()
    {
        ParameterInfo[] infos = method.GetParameters();
        object[] args = new object[infos.Length];
        for (int i = 0; i < args.Length; i++)
        {
            object v = parameters[i] == null ? null : parameters[i].value;
            Type t = infos[i].ParameterType;
            if (v == null) args[i] = t.IsValueType ? Activator.CreateInstance(t) : null;
            else args[i] = t.IsInstanceOfType(v) ? v : Convert.ChangeType(v, t);
        }
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    // Runs the list in order; a handler may change the list while it runs.
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}
