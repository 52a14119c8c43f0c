// The host's part: the commands that drive the game, with a frame of 1/60 s after each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
    const float Frame = 1 / 60f;
    readonly TextWriter output;
    readonly string dataFolder;
    public readonly Scenes Scenes;

    /// <summary>
    /// The two paths are set first because the Addressables class reads RemoteFolder and
    /// persistentDataPath on each call. Scenes is made before the first load because its
    /// constructor registers the scene builders that the load names.
    /// </summary>
    public Player(string gameFolder, string dataFolder, TextWriter output)
    {
        (this.output, this.dataFolder) = (output, dataFolder);
        Application.persistentDataPath = dataFolder;
        Addressables.RemoteFolder = Path.Combine(gameFolder, "ServerData");
        Scenes = new Scenes(gameFolder);
        Run("load Loading");
    }

    public void Run(string line)
    {
        var (command, rest) = Split(line);
        try
        {
            switch (command)
            {
                case "load": SceneManager.LoadSceneAsync(rest); break;
                case "call": Call(rest); break;
                // Enum.Parse throws for a name that is not a KeyCode, and the catch below prints
                // it. A valid key counts as pressed only during the frame step at the end of this
                // method.
                case "key": Engine.Press(Enum.Parse<KeyCode>(rest)); break;
                // The loop makes one step fewer than the rounded frame count, and the step after
                // the switch supplies the last. "wait 1" gives 60 frames (59 here plus 1), and
                // "wait 0.005" rounds to 0 frames here but still gets the one final step.
                case "wait": for (int i = 1; i < Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Frame); i++) Engine.Step(Frame); break;
                case "screen": foreach (var root in Engine.Roots.ToArray()) Print(root, ""); break;
                case "click":
                    // A button matches by its object name, or by the text of the first active
                    // TMP_Text on it or below it. The first match in root and hierarchy order is
                    // clicked, and its listeners run at once.
                    var button = Active<Button>().FirstOrDefault(b => b.name == rest || b.GetComponentInChildren<TMP_Text>()?.text == rest);
                    (button ?? throw new ArgumentException($"no active button {rest}")).onClick.Invoke();
                    break;
                default: output.WriteLine($"unknown command: {command}"); break;
            }
        }
        catch (Exception e) { output.WriteLine($"{e.GetType().Name}: {e.Message}"); }
        Engine.Step(Frame);
    }

    static IEnumerable<T> Active<T>() => Engine.Roots.ToArray().SelectMany(r => r.GetComponentsInChildren<T>(false));

    static (string, string) Split(string text)
    {
        int space = text.IndexOf(' ');
        return space < 0 ? (text, "") : (text[..space], text[(space + 1)..]);
    }

    /// <summary>Calls a public method of the first active component, or asset, of that class; prints its result.</summary>
    void Call(string text)
    {
        var (typeName, rest) = Split(text);
        var (methodName, argumentText) = Split(rest);
        var type = typeof(StoryManager).Assembly.GetType(typeName) ?? throw new ArgumentException($"no class {typeName}");
        // An active component is preferred over an asset of the same type. A missing target is
        // reported only once an overload fits, so a wrong method name or argument list is reported
        // first.
        var target = Active<Component>().FirstOrDefault(type.IsInstanceOfType) ?? Scenes.Assets.FirstOrDefault(type.IsInstanceOfType);
        var arguments = Arguments(argumentText);
        foreach (var method in type.GetMethods().Where(m => m.Name == methodName))
        {
            var values = Bind(method.GetParameters(), arguments);
            if (values == null) continue;
            object result;
            try { result = method.Invoke(target ?? throw new ArgumentException($"no active {typeName}"), values); }
            catch (TargetInvocationException e) { throw e.InnerException; }
            // A string is printed whole, any other enumerable prints one item per line, and a void
            // method prints nothing.
            if (result is IEnumerable items and not string) foreach (var item in items) output.WriteLine(item);
            else if (method.ReturnType != typeof(void)) output.WriteLine(result);
            return;
        }
        throw new ArgumentException($"no {typeName}.{methodName} takes those arguments");
    }

    /// <summary>The values for those parameters (params arrays and defaults too), or null where the arguments do not fit.</summary>
    static object[] Bind(ParameterInfo[] parameters, List<string> arguments)
    {
        var values = new object[parameters.Length];
        try
        {
            for (int i = 0; i < parameters.Length; i++)
            {
                var type = parameters[i].ParameterType;
                // A params array takes every remaining argument. For (string a, params int[] b)
                // and the arguments x 1 2, b is [1, 2]; with only x, b is empty.
                if (parameters[i].IsDefined(typeof(ParamArrayAttribute)))
                {
                    values[i] = Array.CreateInstance(type.GetElementType(), Math.Max(0, arguments.Count - i));
                    for (int j = i; j < arguments.Count; j++) ((Array)values[i]).SetValue(Convert(arguments[j], type.GetElementType()), j - i);
                    return values;
                }
                // A missing argument takes the parameter's default; without one, the overload does
                // not fit.
                if (i < arguments.Count) values[i] = Convert(arguments[i], type);
                else if (parameters[i].HasDefaultValue) values[i] = parameters[i].DefaultValue;
                else return null;
            }
        }
        catch (Exception e) when (e is FormatException or InvalidCastException or JsonException or ArgumentException) { return null; }
        // Arguments left over with no params parameter to take them also reject the overload.
        return arguments.Count > parameters.Length ? null : values;
    }

    /// <summary>
    /// Text starting with { is read as JSON of the parameter type, public fields included. Other
    /// text goes through ChangeType with the invariant culture, so 1.5 is read with a dot.
    /// </summary>
    static object Convert(string text, Type type) =>
        text.StartsWith('{') ? JsonSerializer.Deserialize(text, type, new JsonSerializerOptions { IncludeFields = true })
        : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

    /// <summary>
    /// Splits on spaces. A quoted argument runs to the next quote and may hold spaces, and an
    /// argument starting with { takes the rest of the line. For example, a "b c" {"x":1} gives a,
    /// then b c, then {"x":1}.
    /// </summary>
    static List<string> Arguments(string text)
    {
        var arguments = new List<string>();
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == ' ') continue;
            if (text[i] == '{') { arguments.Add(text[i..]); break; }
            bool quoted = text[i] == '"';
            int end = text.IndexOf(quoted ? '"' : ' ', i + 1);
            if (end < 0) end = text.Length;
            arguments.Add(text[(quoted ? i + 1 : i)..end]);
            i = end;
        }
        return arguments;
    }

    /// <summary>An active object and its children: name, text, sprite or texture (written as a PNG), position, alpha, audio.</summary>
    void Print(GameObject g, string indent)
    {
        if (!g.activeSelf) return;
        var line = indent + g.name;
        if (g.GetComponent<TMP_Text>() is TMP_Text text)
            line += $" \"{text.text.Replace("\n", "\\n")}\"" + (text.font ? $" font={text.font.name}" : "") + (text.color.a != 1 ? $" alpha={text.color.a:0.##}" : "");
        if (g.GetComponent<Image>() is Image image) line += $" sprite={image.sprite?.name} fill={image.fillAmount:0.##}";
        if (g.GetComponent<RawImage>()?.texture is Texture2D texture)
        {
            // The texture is written as a PNG in the screen folder under the data folder and named
            // after its object; the printed line shows that path.
            var file = Path.Combine(dataFolder, "screen", g.name + ".png");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, texture.EncodeToPNG());
            line += $" texture={file}";
        }
        var position = ((RectTransform)g.transform).anchoredPosition;
        if (position.x != 0 || position.y != 0) line += $" at {position}";
        if (g.GetComponent<CanvasGroup>()?.alpha is float alpha && alpha != 1) line += $" alpha={alpha:0.##}";
        if (g.GetComponent<AudioSource>() is AudioSource audio) line += $" clip={audio.clip?.name} playing={audio.isPlaying} loop={audio.loop}";
        output.WriteLine(line);
        foreach (Transform child in g.transform) Print(child.gameObject, indent + "  ");
    }
}
