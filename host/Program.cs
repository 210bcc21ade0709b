// The start: builds the game's scene under an inactive root, activates it, then reads the player's input, one
// command a line, from standard input until `quit` or the end of input (see README). Debug.Log goes to standard
// error; `show`, `inspect` and what a command cannot do go to standard output.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Raised for input the host cannot carry out; Main prints its message and reads the next line, so
/// one bad command does not end the session.
/// </summary>
static class Program
{
	class CommandError : Exception
	{
		public CommandError(string message) : base(message) { }
	}

	static void Main()
	{
		// Numbers joined into strings elsewhere then use a dot whatever the machine's culture. The
		// first line covers threads started later, the second the current thread.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

		// The scene is built inactive, and activating its root here is what wakes the behaviours;
		// one frame runs before any input is read.
		Scene.build().SetActive(true);
		Engine.frame();

		string line;
		while ((line = Console.ReadLine()) != null) {
			// Splits on single spaces and drops empty words, so extra spaces do no harm, but a
			// name containing a space cannot be typed.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			try {
				run(words);
			} catch (CommandError e) {
				Console.WriteLine(e.Message);
			}
		}
		Engine.quit();
	}

	static void run(string[] w)
	{
		// Commands that change the scene fall through to the one frame at the end. wait, show and
		// inspect return before it, so time moves only as wait asks.
		switch (w[0]) {
			case "click": touched(w, 2).SendMessage("OnClick", null); break;
			case "press": touched(w, 2).SendMessage("OnPress", true); break;
			case "release": touched(w, 2).SendMessage("OnPress", false); break;
			// Sends the movement since the last touch and stores the new position first. From (0,
			// 0), drag SteeringWheel 10 5 sends (10, 5); a following drag SteeringWheel 12 5 sends
			// (2, 0).
			case "drag": {
				GameObject go = touched(w, 4);
				Vector2 before = UICamera.lastTouchPosition;
				UICamera.lastTouchPosition = new Vector2(number(w[2]), number(w[3]));
				go.SendMessage("OnDrag", UICamera.lastTouchPosition - before);
				break;
			}
			case "key": args(w, 2); Input.pressKey(w[1]); break;
			case "touch": {
				// For touch A B, the second lookup runs on the words without the command, so
				// touched reads B's name and its errors name B.
				GameObject a = touched(w, 3), b = touched(w.Skip(1).ToArray(), 2);
				if (a.collider == null || b.collider == null) throw new CommandError("no collider on " + (a.collider == null ? a : b).name);
				Engine.touch(a, b);
				break;
			}
			case "move": args(w, 5); find(w[1]).transform.position = new Vector3(number(w[2]), number(w[3]), number(w[4])); break;
			// Any word other than on deactivates, for example off.
			case "active": args(w, 3); find(w[1]).SetActive(w[2] == "on"); break;
			case "call": call(w); break;
			case "wait": {
				args(w, 2);
				// Seconds divided by Engine.frameTime, rounded by Math.Round (halves to even);
				// zero or a negative number runs no frame.
				for (int i = (int)Math.Round(number(w[1]) / Engine.frameTime); i > 0; i--) Engine.frame();
				return;
			}
			case "show": show(); return;
			case "inspect": args(w, 3); inspect(component(find(w[1]), w[2])); return;
			default: throw new CommandError("unknown command: " + string.Join(" ", w));
		}
		Engine.frame();
	}

	static void args(string[] w, int count)
	{
		if (w.Length < count) throw new CommandError(w[0] + ": missing arguments");
	}

	static float number(string text)
	{
		float value;
		// NumberStyles.Float accepts a sign, a dot and an exponent, so -1.5 and 1e2 parse, while
		// 1,5 fails.
		if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) throw new CommandError("not a number: " + text);
		return value;
	}

	// An object by name, the active one first.
	static GameObject find(string name)
	{
		// OrderBy is stable and false sorts before true, so the first active match in
		// Engine.allObjects order wins. An inactive one is chosen only when no match is active, as
		// with the several BtnHome objects.
		GameObject go = Engine.allObjects().Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
		if (go == null) throw new CommandError("no object named " + name);
		return go;
	}

	// What a touch can reach: an object active in the hierarchy.
	static GameObject touched(string[] w, int count)
	{
		args(w, count);
		GameObject go = find(w[1]);
		if (!go.activeInHierarchy) throw new CommandError(w[1] + " is not active");
		return go;
	}

	static Component component(GameObject go, string type)
	{
		// GetComponent(string) compares GetType().Name, so the exact class name is needed:
		// UIWidget does not find a UISprite.
		Component c = go.GetComponent(type);
		if (c == null) throw new CommandError(go.name + " has no " + type);
		return c;
	}

	/// <summary>
	/// Takes the first public method, instance or static and inherited included, with that name and
	/// as many parameters as words given; between such overloads, reflection's order decides. A
	/// non-void result is printed through format.
	/// </summary>
	static void call(string[] w)
	{
		args(w, 4);
		Component target = component(find(w[1]), w[2]);
		string[] given = w.Skip(4).ToArray();
		MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
			.FirstOrDefault(mi => mi.Name == w[3] && mi.GetParameters().Length == given.Length);
		if (method == null) throw new CommandError(w[2] + " has no public " + w[3] + " taking " + given.Length + " arguments");
		object[] values = method.GetParameters().Select((p, i) => argument(p.ParameterType, given[i])).ToArray();
		object result;
		try {
			result = method.Invoke(method.IsStatic ? null : target, values);
		} catch (TargetInvocationException e) {
			// The method's own exception arrives wrapped, so its inner message is reported.
			throw new CommandError(w[3] + " failed: " + e.InnerException.Message);
		}
		if (method.ReturnType != typeof(void)) Console.WriteLine(w[3] + " = " + format(result));
	}

	// A number, true/false, an enum member's name or an object's name.
	static object argument(Type type, string text)
	{
		// Enum.TryParse is case-sensitive and also accepts a number, which gives that value even
		// when no member has it.
		if (type.IsEnum) {
			object value;
			if (!Enum.TryParse(type, text, out value)) throw new CommandError(text + " is not a " + type.Name);
			return value;
		}
		// Only the exact word true gives true; True or 1 give false.
		if (type == typeof(bool)) return text == "true";
		if (type == typeof(string)) return text;
		if (type == typeof(GameObject)) return find(text);
		if (typeof(Component).IsAssignableFrom(type)) return component(find(text), type.Name);
		try {
			// Other types go through float. For an int parameter, Convert.ChangeType rounds to
			// even, so 2.5 gives 2 and 3.7 gives 4; an out-of-range value or a type with no
			// conversion becomes a CommandError.
			return Convert.ChangeType(number(text), type);
		} catch (Exception e) when (e is InvalidCastException || e is OverflowException) {
			throw new CommandError(text + " is not a " + type.Name);
		}
	}

	static void show()
	{
		// Writes one line per UIWidget on each active object, so an object carrying two widgets
		// prints two lines.
		foreach (GameObject go in Engine.allObjects().Where(o => o.activeInHierarchy))
			foreach (UIWidget widget in Engine.components(go).OfType<UIWidget>()) {
				UILabel label = widget as UILabel;
				UISprite sprite = widget as UISprite;
				Console.WriteLine(label != null ? go.name + ": " + label.text : sprite != null ? go.name + " (alpha " + format(sprite.alpha) + ")" : go.name);
			}
	}

	static void inspect(Component c)
	{
		// A Transform gets a fixed set because its parent and position are not public fields.
		// Other components print only public instance fields, not properties.
		Transform t = c as Transform;
		if (t != null) {
			Console.WriteLine("position = " + t.position);
			Console.WriteLine("rotation = " + t.rotation);
			Console.WriteLine("localScale = " + t.localScale);
			Console.WriteLine("activeSelf = " + t.gameObject.activeSelf);
			return;
		}
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			Console.WriteLine(f.Name + " = " + format(f.GetValue(c)));
	}

	/// <summary>
	/// Unity objects are tested before IEnumerable, so a Transform, which is enumerable, prints its
	/// name. Strings are tested before it too, or they would print as characters. Collections print
	/// recursively, for example [Cargo1, Cargo2].
	/// </summary>
	static string format(object value)
	{
		if (value == null) return "null";
		if (value is Object) return ((Object)value).name;
		if (value is string) return (string)value;
		if (value is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(format)) + "]";
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
