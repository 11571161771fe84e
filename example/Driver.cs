// The player's side of the start: turns command lines into input and frames, and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text. Each command becomes simulated input followed by one or more
/// Host.Step frames, and Screen turns the scene's current state into a plain-text print. Driver
/// keeps no state of its own: everything it reads or changes lives in Host, Input and the scene
/// objects.
/// </summary>
public class Driver
{
    /// <summary>
    /// World units per board tile, the same tile size the scene builder uses, so Cell turns a
    /// tile's position into a whole grid index: a sprite at x = 1.28 lands in column 2.
    /// </summary>
    private const float TileSize = 0.64f;
    /// <summary>
    /// Total finger travel of a swipe, in screen pixels.
    /// </summary>
    private const float SwipeLength = 300f;
    /// <summary>
    /// Number of Moved frames in a swipe. With 300 pixels and 3 moves, the finger sits 100, 200 and
    /// then 300 pixels from the centre.
    /// </summary>
    private const int SwipeMoves = 3;

    // Runs one command line; false when it asks to quit.
    public bool Command(string line)
    {
        // Splits into at most two parts, the command word and the rest, so "tap 120 340" gives
        // "tap" and "120 340". Trimming first means a leading space cannot produce an empty word.
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            // A blank line does nothing and does not end the session.
            return true;
        }
        // Trimmed again so that extra spaces between the word and its argument never reach the
        // parsers.
        string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
        try
        {
            // Command words match in any case, so "SHOW" works like "show".
            switch (words[0].ToLowerInvariant())
            {
                case "key":
                    Key(argument);
                    break;
                case "swipe":
                    Swipe(argument);
                    break;
                case "tap":
                    // Expects two pixel coordinates separated by spaces. With fewer than two, the
                    // indexing raises IndexOutOfRangeException, which is reported below as a bad
                    // argument.
                    string[] point = argument.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    Tap(Number(point[0]), Number(point[1]));
                    break;
                case "tilt":
                    // Only the x axis is tilted; every tilt command sets y and z to zero.
                    Input.acceleration = new Vector3(Number(argument), 0f, 0f);
                    break;
                case "click":
                    Click(argument);
                    break;
                case "wait":
                    // Number parses with the invariant culture, so "0.5" reads the same whatever
                    // the machine's locale.
                    Host.Run(Number(argument));
                    break;
                case "show":
                    // Printing also empties Host.Sounds, so two shows in a row list the same
                    // sounds only once.
                    Host.Out.Write(Screen());
                    break;
                case "quit":
                    // This is the only command that returns false.
                    return false;
                default:
                    Error("unknown command \"" + line + "\" (key, swipe, tap, tilt, click, wait, show, quit)");
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            // Only parse errors and a missing tap coordinate are reported here; any other
            // exception propagates out of Command.
            Error("bad argument in \"" + line + "\"");
        }
        return true;
    }

    // The key is down during one frame and up during the next.
    private void Key(string name)
    {
        KeyCode key;
        // TryParse ignores case and also accepts a bare number such as "999". IsDefined then
        // rejects any value that has no KeyCode name.
        if (!Enum.TryParse(name, true, out key) || !Enum.IsDefined(typeof(KeyCode), key))
        {
            Error("no key named \"" + name + "\"");
            return;
        }
        Input.PressKey(key);
        Host.Step();
        Host.Step();
    }

    // One finger from the screen's centre, moving SwipeLength pixels over a few frames, then lifted.
    private void Swipe(string direction)
    {
        // A unit direction in screen pixels, with y growing upwards, so "up" moves towards the top
        // of the screen.
        Vector2 step;
        switch (direction.ToLowerInvariant())
        {
            case "up":
                step = new Vector2(0f, 1f);
                break;
            case "down":
                step = new Vector2(0f, -1f);
                break;
            case "left":
                step = new Vector2(-1f, 0f);
                break;
            case "right":
                step = new Vector2(1f, 0f);
                break;
            default:
                Error("swipe up, down, left or right");
                return;
        }
        // Every swipe starts from the middle of the screen, whatever is drawn there.
        Vector2 centre = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        Touch(TouchPhase.Began, centre);
        for (int i = 1; i <= SwipeMoves; i++)
        {
            // For example, i = 2 gives centre + step * 200.
            Touch(TouchPhase.Moved, centre + step * (SwipeLength * i / SwipeMoves));
        }
        // Ends where the last Moved frame left the finger, so the whole gesture covers
        // SwipeLength.
        Touch(TouchPhase.Ended, centre + step * SwipeLength);
    }

    /// <summary>
    /// A tap takes two frames, a Began and then an Ended touch at the same point. The mouse is also
    /// placed there, so code that reads the mouse instead of touches sees the tap too.
    /// </summary>
    private void Tap(float x, float y)
    {
        Vector2 point = new Vector2(x, y);
        Input.SetMouse(new Vector3(x, y, 0f), true);
        Touch(TouchPhase.Began, point);
        Touch(TouchPhase.Ended, point);
    }

    // One frame with one finger at position.
    private static void Touch(TouchPhase phase, Vector2 position)
    {
        // Every touch uses finger 0, so the Began, Moved and Ended frames read as one continuous
        // gesture.
        Touch touch = new Touch();
        touch.fingerId = 0;
        touch.phase = phase;
        touch.position = position;
        Input.SetTouches(touch);
        Host.Step();
    }

    // Selects and clicks the active, interactable button of that name or path, then runs one frame.
    private void Click(string name)
    {
        bool found = false;
        // Objects are checked in Host.SceneObjects order; when several match, the first clickable
        // one wins.
        foreach (GameObject go in Host.SceneObjects.ToList())
        {
            // A name matches either an object's own name or the end of its path, on whole
            // segments. "Success/NextStageButton" matches "Canvas/Success/NextStageButton".
            // "Button" does not match "Canvas/PauseButton", because of the added "/".
            if (!go.activeInHierarchy || (go.name != name && !("/" + PathOf(go)).EndsWith("/" + name)))
            {
                continue;
            }
            // Set even when the match has no usable button, so the error below can tell "not
            // found" apart from "not clickable".
            found = true;
            Button button = go.GetComponent<Button>();
            if (button != null && Clickable(button))
            {
                // Selected before the click, so a handler that reads EventSystem.current's
                // selected object sees this button.
                EventSystem.current.SetSelectedGameObject(go);
                // The listeners are called directly and no pointer raycast takes place, so
                // Clickable alone decides whether the click is allowed.
                button.onClick.Invoke();
                Host.Step();
                return;
            }
        }
        Error(found ? "\"" + name + "\" has no interactable button" : "no active object named \"" + name + "\"");
    }

    // The screen print: scene, texts, buttons, world sprites, GUI labels, music and the sounds since the last print.
    public string Screen()
    {
        StringBuilder print = new StringBuilder();
        // The first line of the print names the loaded scene.
        print.Append("== ").Append(Application.loadedLevelName).Append(" ==\n");
        List<string> buttons = new List<string>();
        // A sorted set, so fonts print in order and ten labels sharing one font list it once.
        SortedSet<string> fonts = new SortedSet<string>();
        List<string> large = new List<string>();
        foreach (GameObject go in Host.SceneObjects.ToList())
        {
            if (!Visible(go))
            {
                continue;
            }
            Text text = go.GetComponent<Text>();
            // Disabled texts and texts with no characters are left out of the print.
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
            {
                // Line breaks are written as "\n", so each label stays on one line of the print.
                print.Append(go.name).Append(": ").Append((text.text ?? string.Empty).Replace("\n", "\\n")).Append('\n');
                if (text.font != null)
                {
                    fonts.Add(text.font.name);
                }
                // Any such text scaled up on x is also listed under "large" by its object name.
                if (go.transform.localScale.x > 1f)
                {
                    large.Add(go.name);
                }
            }
            Button button = go.GetComponent<Button>();
            if (button != null && button.enabled)
            {
                string symbol = Symbol(go);
                // A button prints as its name, then its symbol in angle brackets if it has one,
                // then "[x]" if it cannot be clicked. A blocked pause button without a symbol
                // prints "PauseButton[x]".
                buttons.Add(go.name + (symbol != null ? "<" + symbol + ">" : string.Empty) + (Clickable(button) ? string.Empty : "[x]"));
            }
        }
        if (buttons.Count > 0)
        {
            print.Append("buttons: ").Append(string.Join("  ", buttons)).Append('\n');
        }
        if (large.Count > 0)
        {
            print.Append("large: ").Append(string.Join("  ", large)).Append('\n');
        }
        if (fonts.Count > 0)
        {
            print.Append("fonts: ").Append(string.Join("  ", fonts)).Append('\n');
        }
        // The sprite grid comes after the UI lines and before the GUI labels.
        Grid(print);
        if (Host.GuiLabels.Count > 0)
        {
            print.Append("gui: ").Append(string.Join(" | ", Host.GuiLabels)).Append('\n');
        }
        // "(paused)" is added whenever the audio listener is paused, whatever the music.
        print.Append("music: ").Append(MusicClip() ?? "none").Append(AudioListener.pause ? " (paused)" : string.Empty);
        print.Append("  sounds: ").Append(Host.Sounds.Count > 0 ? Sounds() : "none").Append('\n');
        // The list is emptied after every print, so the next print shows only newer sounds.
        Host.Sounds.Clear();
        return print.ToString();
    }

    // The sounds in the order played, a repeated one counted: "MarkAsCrossed x3".
    private static string Sounds()
    {
        List<string> runs = new List<string>();
        // i advances by whole runs, and only neighbouring repeats are merged: ["A","A","B","A"]
        // gives "A x2 B A".
        for (int i = 0; i < Host.Sounds.Count;)
        {
            int count = 1;
            while (i + count < Host.Sounds.Count && Host.Sounds[i + count] == Host.Sounds[i])
            {
                count++;
            }
            runs.Add(count > 1 ? Host.Sounds[i] + " x" + count : Host.Sounds[i]);
            i += count;
        }
        return string.Join(" ", runs);
    }

    // The world's sprites, one character a tile: tiles first, the rest over them; rows from the top.
    private static void Grid(StringBuilder print)
    {
        // Keeps only active, enabled renderers with a named sprite. Names starting with "_" are
        // skipped, and the first character of each remaining name is what the grid shows.
        List<SpriteRenderer> sprites = new List<SpriteRenderer>();
        foreach (GameObject go in Host.SceneObjects.ToList())
        {
            SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
            if (go.activeInHierarchy && renderer != null && renderer.enabled && renderer.sprite != null
                && !string.IsNullOrEmpty(renderer.sprite.name) && !renderer.sprite.name.StartsWith("_"))
            {
                sprites.Add(renderer);
            }
        }
        if (sprites.Count == 0)
        {
            return;
        }
        Dictionary<(int, int), char> cells = new Dictionary<(int, int), char>();
        // OrderBy keeps scene order within each group. Tiles are therefore written first, and any
        // later sprite on the same cell replaces the tile's character.
        foreach (SpriteRenderer renderer in sprites.OrderBy(r => r.gameObject.tag == "Tile" ? 0 : 1))
        {
            Vector3 position = renderer.transform.position;
            (int, int) cell = (Cell(position.x), Cell(position.y));
            // Where there is a board, what waits off it (a hidden enemy) is not drawn.
            if (renderer.gameObject.tag == "Tile" || !sprites.Any(r => r.gameObject.tag == "Tile") || cells.ContainsKey(cell))
            {
                // When several non-tile sprites share one cell, the last one in scene order is
                // shown.
                cells[cell] = renderer.sprite.name[0];
            }
        }
        // cells is never empty here: if any tile exists it is always written, and if no tile
        // exists every sprite is written.
        int left = cells.Keys.Min(c => c.Item1);
        int right = cells.Keys.Max(c => c.Item1);
        int bottom = cells.Keys.Min(c => c.Item2);
        int top = cells.Keys.Max(c => c.Item2);
        // The heading gives the cell of the top left corner, so a character's row and column can
        // be turned back into a cell.
        print.Append("sprites (top left tile ").Append(left).Append(',').Append(top).Append("):\n");
        // World y grows upwards, so rows print from the highest cell down.
        for (int y = top; y >= bottom; y--)
        {
            for (int x = left; x <= right; x++)
            {
                char drawn;
                // A cell with no sprite prints '.', the same character an empty tile's ".Empty"
                // sprite prints.
                print.Append(cells.TryGetValue((x, y), out drawn) ? drawn : '.');
            }
            print.Append('\n');
        }
    }

    private static int Cell(float world)
    {
        // Halves round away from zero: 0.32 / 0.64 = 0.5 gives 1 and -0.32 gives -1, so cells are
        // symmetric about the origin.
        return (int)Math.Round(world / TileSize, MidpointRounding.AwayFromZero);
    }

    private static string MusicClip()
    {
        // The first object named "AudioManager" that has a music clip decides the result. If there
        // is none, null is returned and printed as "none".
        foreach (GameObject go in Host.SceneObjects)
        {
            AudioManager audio = go.name == "AudioManager" ? go.GetComponent<AudioManager>() : null;
            if (audio != null && audio.MusicSource != null && audio.MusicSource.clip != null)
            {
                return audio.MusicSource.clip.name;
            }
        }
        return null;
    }

    // Shown: active, and no CanvasGroup on it or above it faded out.
    private static bool Visible(GameObject go)
    {
        if (!go.activeInHierarchy)
        {
            return false;
        }
        // The loop starts at the object itself, so its own CanvasGroup counts as well as those of
        // its parents.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            // Only alpha matters here: a faded-out group hides the text even if the group still
            // accepts clicks.
            if (group != null && group.alpha <= 0f)
            {
                return false;
            }
        }
        return true;
    }

    // Clickable as Unity's event system would allow: interactable, and no CanvasGroup above it blocking.
    private static bool Clickable(Button button)
    {
        if (!button.interactable || !button.enabled)
        {
            return false;
        }
        for (Transform t = button.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            // If either flag is off on any group up the chain, the button is blocked, even when
            // alpha is above zero.
            if (group != null && (!group.interactable || !group.blocksRaycasts))
            {
                return false;
            }
        }
        return true;
    }

    // The sprite a button shows: its own Image's, else the first child Image's (a symbol such as mute).
    private static string Symbol(GameObject button)
    {
        Image own = button.GetComponent<Image>();
        // Sprite names are used as they stand, including those starting with "_", unlike in the
        // grid.
        if (own != null && own.sprite != null && !string.IsNullOrEmpty(own.sprite.name))
        {
            return own.sprite.name;
        }
        foreach (Image image in button.GetComponentsInChildren<Image>())
        {
            // GetComponentsInChildren also returns the button's own Image, which is why that
            // object is skipped here.
            if (image.gameObject != button && image.sprite != null && !string.IsNullOrEmpty(image.sprite.name) && image.gameObject.activeInHierarchy)
            {
                return image.sprite.name;
            }
        }
        return null;
    }

    private static string PathOf(GameObject go)
    {
        // Built from the root down, e.g. "Canvas/Success/NextStageButton", for the suffix match in
        // Click.
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent)
        {
            path = t.gameObject.name + "/" + path;
        }
        return path;
    }

    private static float Number(string text)
    {
        return float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    private static void Error(string message)
    {
        // Errors are printed rather than thrown, so a script of commands keeps running after a bad
        // line.
        Host.Out.WriteLine("error: " + message);
    }
}
