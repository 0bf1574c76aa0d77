/*
 * What the tests share: they play SampleScene as the example builds it, one at a time, through the
 * example's commands, and read the result where the player or the scripts see it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
    public static GameTools Gt => GameTools.GameT;

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Null(Play.Command(command));
        }
    }

    /// <summary>
    /// The last made active object of that name, or, with all, any.
    /// </summary>
    public static GameObject Find(string name, bool all = false)
    {
        return Host.Objects.Last(o => o.name == name && (all || o.activeInHierarchy));
    }

    public static IEnumerable<Transform> Children(Transform parent)
    {
        return Enumerable.Range(0, parent.childCount).Select(parent.GetChild);
    }

    /// <summary>
    /// Taps left and right in turn, which keeps the player in the air and near the middle.
    /// </summary>
    public static void Flap(float seconds)
    {
        for (float t = 0; t < seconds; t += 1.6f)
        {
            Do("left", "wait 0.78", "right", "wait 0.78");
        }
    }

    /// <summary>
    /// A copy of a prefab where the player is, as Spawn makes them.
    /// </summary>
    public static GameObject Drop(GameObject prefab)
    {
        return UnityEngine.Object.Instantiate(prefab, Player.dieSt.transform.position, Quaternion.identity);
    }
}
