using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh, as the example does, in the menu.
public abstract class Game
{
    protected Game()
    {
        PlayerPrefs.DeleteAll();
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        Program.Boot(7);
    }

    protected static Engine Engine { get { return Program.engine; } }
    protected static Transform Lander { get { return Program.lander.transform; } }
    protected static Vector3 Velocity { get { return Program.lander.GetComponent<Rigidbody>().velocity; } }

    protected static string Run(params string[] commands)
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try {
            foreach (string command in commands) Program.Execute(command);
        } finally {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    protected static TextAnimation[] InPlay { get { return Engine.landingPlaces.Where(p => p.isItInGame()).ToArray(); } }

    protected static TextAnimation NotInPlay { get { return Engine.landingPlaces.First(p => !p.isItInGame()); } }

    // Puts the lander at rest at that height, above that x.
    protected static void Drop(float x, float y, float speed = 0f)
    {
        Lander.position = new Vector3(x, y, 0f);
        Program.lander.GetComponent<Rigidbody>().velocity = new Vector3(0f, -speed, 0f);
    }

    // Puts the lander at rest in sight of the first soldier, within its shot distance.
    protected static void DropOverASoldier()
    {
        Drop(GameObject.Find("Soldier").transform.position.x, 900f);
    }

    protected static FieldInfo Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
    }
}
