/*
 * Builds each scene as GameObjects created in code and returns its root objects; Game registers
 * these methods with SceneManager, which calls one whenever that scene is loaded. Add creates a
 * named object with the given components under a parent. Wire then links scripts to objects: every
 * null public or [SerializeField] field of a MonoBehaviour in the trees receives the object whose
 * name equals the field name, or that object's component of the field's type. Because the link is
 * by name, an object name that matches no script field leaves that field null without any error.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static GameObject[] MenuScene()
    {
        // The MenuScene script sits on the Canvas, so Wire fills its fields from the objects
        // created below it.
        var canvas = Add(null, "Canvas", typeof(Canvas), typeof(MenuScene));
        Add(canvas, "emailInput", typeof(InputField));
        Add(canvas, "passwordInput", typeof(InputField));
        // Add returns the new object, so the nested call makes showPasswordIcon a child of the
        // button.
        Add(Add(canvas, "showPasswordButton", typeof(Button)), "showPasswordIcon", typeof(Image));
        Add(canvas, "loginButton", typeof(Button));
        Add(Add(canvas, "errorPanel", typeof(Image)), "errorText", typeof(Text));
        Add(canvas, "settingsButton", typeof(Button));
        Add(canvas, "exitApplicationButton", typeof(Button));
        // panel is settingsPanel, a child of settingsWindow, which carries the SettingsWindow
        // script.
        var panel = Add(Add(canvas, "settingsWindow", typeof(SettingsWindow)), "settingsPanel", typeof(Image));
        Add(panel, "resolutionDropdown", typeof(Dropdown));
        Add(panel, "fullscreenToggle", typeof(Toggle));
        Add(panel, "applyButton", typeof(Button));
        Add(panel, "closeButton", typeof(Button));
        return Wire(canvas);
    }

    public static GameObject[] PlayerScene()
    {
        var canvas = Add(null, "Canvas", typeof(Canvas));
        foreach (var name in new[] { "greetingText", "fullNameText", "theoryText1", "practiceText1", "theoryText2", "practiceText2", "theoryText3", "practiceText3" })
        {
            Add(canvas, name, typeof(Text));
        }
        foreach (var name in new[] { "firstButton", "secondButton", "buttonLoginM2", "buttonLoginM3", "exitButton" })
        {
            Add(canvas, name, typeof(Button));
        }
        Add(canvas, "warningObject", typeof(Image));
        // firstObject, secondObject and thirdObject carry only a Transform. A GameObject field
        // named after one of them gets the object itself, while a field of any other type gets
        // null.
        var scene = Add(null, "PlayerScene", typeof(PlayerScene));
        Add(scene, "firstObject");
        Add(scene, "secondObject");
        Add(scene, "thirdObject");
        // The Player tag lets FindGameObjectWithTag find the capsule. Its start height of 1 equals
        // the resting height in Physics.Simulate, so it stands on the ground from the first frame.
        var capsule = Add(null, "Capsule", typeof(Rigidbody), typeof(MoveController));
        capsule.tag = "Player";
        capsule.transform.position = new Vector3(0f, 1f, 0f);
        var playerMenu = Add(null, "PlayerMenu", typeof(PlayerMenu));
        playerMenu.transform.position = new Vector3(0f, 1f, 3f);
        Add(playerMenu, "menuCanvas", typeof(Canvas));
        // objectsToHide is private and no object bears that name, so Wire can't fill it and it is
        // set by reflection. If PlayerMenu has no such field, GetField gives null and this line
        // throws.
        typeof(PlayerMenu).GetField("objectsToHide", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(playerMenu.GetComponent<PlayerMenu>(), new[] { canvas });
        return Wire(canvas, scene, capsule, playerMenu);
    }

    public static GameObject[] PrepodScene()
    {
        var canvas = Add(null, "Canvas", typeof(Canvas), typeof(PrepodScene));
        Add(canvas, "greetingText", typeof(Text));
        Add(canvas, "logoutButton", typeof(Button));
        Add(canvas, "statistikaButton", typeof(Button));
        return Wire(canvas);
    }

    public static GameObject[] StatistikaScene()
    {
        var canvas = Add(null, "Canvas", typeof(Canvas), typeof(StatistikScene));
        foreach (var name in new[] { "module1Button", "module2Button", "module3Button", "sortDescendingButton", "sortAscendingButton", "sortAlphabeticalButton", "backButton" })
        {
            Add(canvas, name, typeof(Button));
        }
        Add(canvas, "searchInputField", typeof(InputField));
        // The header row is built as a separate root, wired inside Row, then moved under
        // contentTransform so it becomes part of the canvas tree.
        Row("header", "№", "ФИО", "Теория", "Практика").transform.parent = Add(canvas, "contentTransform").transform;
        // headPrefab is passed only as a match target: a script field named headPrefab receives
        // it. It is not a scene root, so the player loop never runs its scripts and Show never
        // lists it.
        return Wire(new[] { canvas }, Row("headPrefab", "", "", "", ""));
    }

    private static GameObject Row(string name, params string[] texts)
    {
        // texts must hold at least four entries, one per field below, or indexing throws.
        var row = Add(null, name, typeof(TableRow));
        var fields = new[] { "numberText", "fullNameText", "theoryText", "practiceText" };
        for (int i = 0; i < fields.Length; i++)
        {
            Add(row, fields[i], typeof(Text)).GetComponent<Text>().text = texts[i];
        }
        // Wiring here links the TableRow to its own texts. Object.Instantiate remaps these
        // references, so each clone of headPrefab points at its own copies.
        Wire(row);
        return row;
    }

    private static GameObject Add(GameObject parent, string name, params Type[] components)
    {
        var obj = new GameObject(name);
        // A null parent makes the object a root; ?. avoids reading transform from null.
        obj.transform.parent = parent?.transform;
        foreach (var component in components)
        {
            obj.AddComponent(component);
        }
        return obj;
    }

    private static GameObject[] Wire(params GameObject[] roots)
    {
        return Wire(roots, null);
    }

    private static GameObject[] Wire(GameObject[] roots, GameObject prefab)
    {
        // objects lists every object in the given trees, parents before children. The prefab is
        // added only to the match targets, so its own scripts are not wired here.
        var objects = roots.SelectMany(PlayerLoop.Hierarchy).ToList();
        var targets = prefab == null ? objects : objects.Append(prefab).ToList();
        foreach (var script in objects.SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            foreach (var field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // If several objects share the field's name, the first in hierarchy order is used.
                var target = targets.FirstOrDefault(o => o.name == field.Name);
                // Only null fields are filled, so initializers and values set earlier stay.
                // Value-type fields are never null once boxed, so they are never set. Non-public
                // fields need [SerializeField].
                if (target != null && field.GetValue(script) == null && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                {
                    // A GameObject field receives the object; any other type receives the object's
                    // first component assignable to it, or null if it has none.
                    field.SetValue(script, field.FieldType == typeof(GameObject) ? target : target.GetComponent(field.FieldType));
                }
            }
        }
        // The roots are returned as given; the prefab is not among them.
        return roots;
    }
}
