using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game keeps its state in statics, so each test body runs in its own load context: a fresh
/// copy of the game, the engine stand-in, the host and these tests, as a new launch of the app.
/// </summary>
static class Fresh
{
    public static string NewSave()
    {
        return Path.Combine(Path.GetTempPath(), "tankgame-tests", Guid.NewGuid().ToString("N"));
    }

    /// <summary>
    /// Runs body (a lambda that captures nothing) in a new launch, with the save folder it is given.
    /// </summary>
    public static void Run(Action<string> body, string save = null)
    {
        Launch launch = new Launch();
        try
        {
            Assembly tests = launch.LoadFromAssemblyPath(typeof(Fresh).Assembly.Location);
            MethodInfo method = tests.GetType(body.Method.DeclaringType.FullName).GetMethod(body.Method.Name, BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object target = method.IsStatic ? null : method.DeclaringType.GetField("<>9", BindingFlags.Static | BindingFlags.Public).GetValue(null);
            method.Invoke(target, new object[] { save ?? NewSave() });
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            launch.Unload();
        }
    }

    /// <summary>
    /// Builds and starts the host's scene on the save folder.
    /// </summary>
    public static void Start(string save)
    {
        Scene.Start(save);
    }

    public static string Cmd(string line)
    {
        StringWriter output = new StringWriter();
        Scene.Do(line, output);
        return output.ToString().Trim();
    }

    class Launch : AssemblyLoadContext
    {
        public Launch() : base(true) { }

        protected override Assembly Load(AssemblyName name)
        {
            if (name.Name == "Game" || name.Name == "example" || name.Name == "tests")
            {
                return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
            }
            return null;
        }
    }
}
