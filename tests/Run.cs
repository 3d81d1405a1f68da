using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example from clean PlayerPrefs and input, on the menu, and drives it with
/// the example's commands.
/// </summary>
public abstract class Run
{
    protected Run()
    {
        PlayerPrefs.DeleteAll();
        Input.held.Clear();
        Input.acceleration = Vector3.zero;
        UserInput.throttle = UserInput.brake = UserInput.left = UserInput.right = false;
        Advertisement.result = ShowResult.Finished;
        UnityEngine.Random.InitState(7);
        Host.Start(false);
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    protected static string Do(params string[] lines)
    {
        return Output(() => Array.ForEach(lines, Host.Do));
    }

    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static T Find<T>() where T : class
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static string Text(string name)
    {
        GameObject label = GameObject.Find(name);
        return label == null ? null : label.GetComponent<UnityEngine.UI.Text>().text;
    }
}
