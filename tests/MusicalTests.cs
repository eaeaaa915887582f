using System.IO;
using System.Linq;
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
        StartGame();
        string track = Path.Combine(Folder, "mytxt.txt");
        string shipped = File.ReadAllText(track);
        Do("click UI/Menu/Musical", "wait 0.5");
        Assert.Equal("Musical", SceneManager.GetActiveScene().name);
        // Start reloads the scene; the run before it ends short of its last record and keeps the track.
        Do("click UI/Start", "wait 0.1");
        Assert.Equal(shipped, File.ReadAllText(track));
        Assert.True(SelectMusical.startGame);
        Assert.Null(GameObject.Find("UI/Start"));

        // Each record spawns food (0) or an obstacle (1) at its z: the track opens {0_6}{0_8}{0_10}{1_12}.
        var objects = GameObject.Find("Objects").transform;
        Assert.Equal(new[] { 6f, 8f, 10f, 12f }, new[] { 0, 1, 2, 3 }.Select(i => objects.GetChild(i).position.z));
        Assert.NotNull(objects.GetChild(0).GetComponent<Sliceable>());
        Assert.Null(objects.GetChild(3).GetComponent<Sliceable>());

        Do("wait 5");
        Assert.InRange(GameObject.Find("Cube").transform.localScale.x, 0.9f, 1.1f);
        // Each beat prints where the run is.
        Assert.Contains("(0.00, 0.00, 12.00)", Log);
        Do("wait 16");
        // Past each plane's trigger the plane behind moves two lengths ahead.
        Assert.Equal(120, Z("Plane1"));
        Assert.Equal(40, Z("Plane2"));
        Assert.Equal(80, Z("Plane3"));

        // Past its last record (z 84) the run's samples are the next track: a beat every 2 s
        // flags one sample in about seven as an obstacle.
        Do("wait 10", "click UI/Back", "wait 0.1");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        var records = Regex.Matches(File.ReadAllText(track), @"\{([01])_([0-9.]+)\}");
        Assert.InRange(records.Count, 95, 110);
        int obstacles = records.Count(record => record.Groups[1].Value == "1");
        Assert.InRange(obstacles, 10, 20);
    }
}
