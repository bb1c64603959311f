using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a fresh scene, built as the start builds it, on fresh PlayerPrefs.
public class Play : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected GameScene scene;

    public Play()
    {
        Console.SetOut(output);
        UnityInteractor.mbAnswerPaid = false;
        scene = new GameScene(prefs, 7);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
        Assert.DoesNotContain("Exception", output.ToString());
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines)
            scene.Command(line);
    }

    protected string Shown => scene.CurrentScreen.name;

    protected GameObject Jet => GameObject.Find("Player(Clone)");

    protected GameObject Part(string name) => GameScene.Children(scene.CurrentScreen).First(go => go.name == name);

    protected string Text(string name) => Part(name).GetComponent<Text>().text;

    protected float Fuel => Part("FuelBar").GetComponent<Image>().fillAmount;

    protected int Score => Jet.GetComponent<ScoreHandler>().GetScore();

    protected GameObject[] Obstacles => GameScene.Children(GameObject.Find("EnemyManager(Clone)")).ToArray();

    // Starts a run and flies until the jet is airborne.
    protected void TakeOff()
    {
        Do("Ocean", "250");
        Assert.True(Jet.GetComponent<PlayerMove>().mbRunway);
    }

    // Lays an obstacle that has risen to its height across the jet's path, dist ahead.
    protected GameObject ObstacleAhead(float dist)
    {
        GameObject obstacle = Obstacles.First(o => !o.GetComponent<iTween>());
        obstacle.transform.position = Jet.transform.position + new Vector3(0, 0, dist);
        return obstacle;
    }

    // Flies the run started into an obstacle, and returns the frames until the jet went.
    protected int Crash()
    {
        Do("340");
        ObstacleAhead(20);
        int frames = 0;
        for (; Jet && frames < 60; frames++)
            Do("1");
        return frames;
    }

    protected int Count(string text) => output.ToString().Split(text).Length - 1;
}
