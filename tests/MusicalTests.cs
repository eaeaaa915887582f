using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MusicalTests : GameTest
{
    static float Z(string path) => GameObject.Find(path).transform.position.z;

    [Fact]
    public void MusicalModePlaysTheTrackAndRecordsTheBeats()
    {
        string track = Path.Combine(Folder, "mytxt.txt");
        File.WriteAllText(track, "{0_6}{1_9}\n{0_12}\n");
        StartGame();
        Do("click UI/Menu/Musical", "wait 0.1");
        Assert.Equal("Musical", SceneManager.GetActiveScene().name);
        Do("click UI/Start", "wait 0.1");
        Assert.True(SelectMusical.startGame);
        Assert.Null(GameObject.Find("UI/Start"));

        // Each record spawns food (0) or an obstacle (1) at its z.
        var objects = GameObject.Find("Objects").transform;
        Assert.Equal(3, objects.childCount);
        Assert.Equal(new[] { 6f, 9f, 12f }, new[] { objects.GetChild(0).position.z, objects.GetChild(1).position.z, objects.GetChild(2).position.z });
        Assert.NotNull(objects.GetChild(0).GetComponent<Sliceable>());
        Assert.Null(objects.GetChild(1).GetComponent<Sliceable>());

        Do("wait 5");
        Assert.InRange(GameObject.Find("Cube").transform.localScale.x, 0.9f, 1.1f);
        Do("wait 16");
        // Past each plane's trigger the plane behind moves two lengths ahead.
        Assert.Equal(120, Z("Plane1"));
        Assert.Equal(40, Z("Plane2"));
        Assert.Equal(80, Z("Plane3"));

        Do("click UI/Back", "wait 0.1");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        var records = Regex.Matches(File.ReadAllText(track), @"\{([01])_([0-9.]+)\}");
        Assert.InRange(records.Count, 65, 75);
        Assert.Contains(records, record => record.Groups[1].Value == "1");
        Assert.Contains(records, record => record.Groups[1].Value == "0");
    }
}
