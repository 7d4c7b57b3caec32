using System;
using System.Collections.Generic;
using UnityEngine;

// Plays the engine's part: builds the scene the scripts expect and runs its frames.
public class Scene
{
    public GameObject player, camera;
    public Move move;
    List<GameObject> scripted = new List<GameObject>();
    int frame;

    public static Scene Load()
    {
        // Colliders and input live in static fields, so without these clears a second Load would
        // keep the previous scene's boxes and held buttons.
        Physics.colliders.Clear();
        Input.buttons.Clear();
        Cursor.lockState = CursorLockMode.None;
        Scene scene = new Scene();
        // The floor is on layer 6 with its top at y 0; the wall is on layer 7 and spans x 1.75 to
        // 2.25, y 0 to 10 and z -6 to 6.
        Box(new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40), 6);
        Box(new Vector3(2, 5, 0), new Vector3(0.5f, 10, 12), 7);

        scene.player = new GameObject();
        scene.player.transform.position = new Vector3(0, 1, 0);
        scene.move = scene.player.AddComponent<Move>();
        scene.move.controller = scene.player.AddComponent<CharacterController>();
        scene.move.groundCheck = Child(scene.player, new Vector3(0, -1, 0)).transform;
        scene.move.wallCheck = Child(scene.player, new Vector3(0, 0, 0)).transform;
        scene.move.groundMask = 1 << 6;
        scene.move.wallMask = 1 << 7;

        scene.camera = Child(scene.player, new Vector3(0, 0.6f, 0));
        scene.camera.AddComponent<MouseCamera>().playerBody = scene.player.transform;
        GameObject calc = new GameObject();
        calc.AddComponent<CalcObject>();

        scene.scripted.AddRange(new[] { scene.player, scene.camera, calc });
        // Start goes out only after every field above is set, so the scripts find a fully wired
        // scene.
        scene.scripted.ForEach(o => o.SendMessage("Start"));
        return scene;
    }

    static void Box(Vector3 centre, Vector3 size, int layer)
    {
        GameObject box = new GameObject { layer = layer };
        box.transform.position = centre;
        box.transform.localScale = size;
        box.AddComponent<BoxCollider>();
    }

    static GameObject Child(GameObject parent, Vector3 localPosition)
    {
        GameObject child = new GameObject();
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    // One frame: its input is a comma-separated list of held buttons and Axis=value pairs.
    public void Step(string line)
    {
        Time.deltaTime = 0.02f;
        // Keeping the previous frame's set lets GetButtonDown report a button only on the first
        // frame it is listed.
        Input.lastFrameButtons = Input.buttons;
        Input.buttons = new HashSet<string>();
        Input.axes.Clear();
        foreach (string part in line.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            string[] pair = part.Split('=');
            if (pair.Length == 2)
            {
                // For example "Mouse X=-9" sets axis "Mouse X" to -9; an entry with no '=' or with
                // more than one is taken as a button name.
                Input.axes[pair[0].Trim()] = float.Parse(pair[1]);
            }
            else
            {
                Input.buttons.Add(part);
            }
        }
        scripted.ForEach(o => o.SendMessage("FixedUpdate"));
        scripted.ForEach(o => o.SendMessage("Update"));
        frame++;
    }

    public override string ToString()
    {
        return $"{frame} {player.transform.position} {move.state} {player.transform.localScale.y} {camera.transform.forward}";
    }

    static void Main()
    {
        Scene scene = Load();
        Console.WriteLine(Cursor.lockState);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            scene.Step(line);
            Console.WriteLine(scene);
        }
    }
}
