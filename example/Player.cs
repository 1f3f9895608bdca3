using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays one scene with typed commands, as the host would: click PATH, call PATH METHOD ARGS,
/// wait SECONDS. Each command answers with the screen, or with one line saying what was wrong.
/// </summary>
public class Player
{
    readonly GameObject root;

    public Player(string scene, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        Host.Unload();
        Application.platform = platform;
        root = Scenes.Build(scene);
    }

    public string Screen => Host.Screen(root);

    public string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault();
        try
        {
            if (command == "click" && words.Length > 1) return Click(line.Trim().Substring("click".Length).Trim());
            if (command == "call" && words.Length > 2) return Call(words[1], words[2], words.Skip(3).ToArray());
            if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Host.Advance(seconds);
                return Screen;
            }
            return "알 수 없는 명령: " + line;
        }
        catch (Exception exception)
        {
            // A script's exception is logged and the game goes on, as in Unity.
            Exception cause = exception is TargetInvocationException ? exception.InnerException : exception;
            return "오류: " + cause.GetType().Name + ": " + cause.Message + "\n" + Screen;
        }
    }

    string Click(string path)
    {
        Transform target = root.transform.Find(path);
        if (target == null) return "없는 경로: " + path;
        if (!Host.Click(target.gameObject)) return "화면에 없음: " + path;
        Host.Frame();
        return Screen;
    }

    // A public method of a component on the object, as an Inspector event calls it. An object with
    // a BoxCollider2D is reached as a physics hit reaches it: only while its collider is on.
    string Call(string path, string methodName, string[] args)
    {
        Transform target = root.transform.Find(path);
        if (target == null) return "없는 경로: " + path;
        BoxCollider2D collider = target.GetComponent<BoxCollider2D>();
        if (collider != null && !collider.enabled) return "콜라이더가 꺼져 있어 닿지 않음: " + path;
        foreach (Component component in target.GetComponents<Component>())
        {
            MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null) continue;
            object[] values = method.GetParameters().Select((parameter, i) => Parse(args[i], parameter.ParameterType)).ToArray();
            method.Invoke(component, values);
            Host.Frame();
            return Screen;
        }
        return "그런 메서드가 없음: " + path + " " + methodName;
    }

    // A pointer position is typed as x,y.
    static object Parse(string text, Type type)
    {
        if (type == typeof(PointerEventData))
        {
            float[] xy = text.Split(',').Select(part => float.Parse(part, CultureInfo.InvariantCulture)).ToArray();
            return new PointerEventData { position = new Vector2(xy[0], xy[1]) };
        }
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}
