using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world, the game's static state as at start-up, its own saved-data folder
/// and the billing stand-in answering unpaid.
/// </summary>
public abstract class EngineTest : IDisposable
{
    /// <summary>
    /// Declared before Statics on purpose: static initializers run in textual order, and
    /// SnapshotStatics fills this list.
    /// </summary>
    private static List<ICollection> EmptyAtStart = new List<ICollection>();
    private static Dictionary<FieldInfo, object> Statics = SnapshotStatics();

    protected EngineTest()
    {
        StandIn.Reset();
        foreach (KeyValuePair<FieldInfo, object> s in Statics)
        {
            // The snapshot holds the same collection instance the field still points to, so
            // restoring the reference alone would keep items added by earlier tests. ICollection
            // has no Clear, hence the dynamic call.
            if (s.Value is ICollection c && EmptyAtStart.Contains(c))
            {
                ((dynamic)c).Clear();
            }
            // Read-only statics cannot be reassigned; the clear above is the only reset they get.
            if (!s.Key.IsInitOnly)
            {
                s.Key.SetValue(null, s.Value);
            }
        }
        // A fresh folder per test, so saved files never carry over between tests.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        StandIn.Reset();
    }

    private static Dictionary<FieldInfo, object> SnapshotStatics()
    {
        Dictionary<FieldInfo, object> all = new Dictionary<FieldInfo, object>();
        foreach (Assembly asm in new[] { typeof(UIManager).Assembly, typeof(BillingStandIn).Assembly })
        {
            foreach (Type t in asm.GetTypes())
            {
                // Static fields of an open generic type cannot be read, so those types are
                // skipped.
                foreach (FieldInfo f in t.ContainsGenericParameters ? new FieldInfo[0] : t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Constants have no storage to reset.
                    if (!f.IsLiteral)
                    {
                        all[f] = f.GetValue(null);
                        // Arrays are left out: an empty array can never gain items, so there is
                        // nothing to clear.
                        if (all[f] is ICollection c && c.Count == 0 && !(c is Array))
                        {
                            EmptyAtStart.Add(c);
                        }
                    }
                }
            }
        }
        return all;
    }

    /// <summary>
    /// The open (shown) panel of that name, else null.
    /// </summary>
    protected static GameObject Panel(string name)
    {
        GameObject panel = UIManager.instance.GetPanel(name);
        // A panel that exists but is hidden counts as closed.
        return panel != null && panel.activeSelf ? panel : null;
    }

    protected static T Panel<T>(string name) where T : Component
    {
        GameObject panel = Panel(name);
        return panel == null ? null : panel.GetComponent<T>();
    }

    /// <summary>
    /// The program as the Host starts it: the boot scene's managers, then frames until the menu is up.
    /// </summary>
    protected static void BootToMenu()
    {
        Program.Boot();
        StandIn.RunSeconds(2f);
    }

    /// <summary>
    /// Frames until done says so, a minute of the game's time at the most.
    /// </summary>
    protected static void RunUntil(Func<bool> done)
    {
        // 600 steps of 0.1 s give the one-minute cap. On timeout it returns quietly, and the
        // caller's asserts report the failure.
        for (int i = 0; i < 600 && !done(); i++)
        {
            StandIn.RunSeconds(0.1f);
        }
    }

    /// <summary>
    /// The loading panel's doors close, its circle and slider follow, the scene loads and the panel closes.
    /// </summary>
    protected static void DoorClosed()
    {
        // One frame first so the loading panel is up; otherwise the wait below would end at once.
        StandIn.RunFrames(1);
        RunUntil(() => Panel("LoadGameScenePanel") == null);
    }

    /// <summary>
    /// The map's last kill level (the ninth), from the menu, the levels before it passed.
    /// </summary>
    protected static PlayerControl EnterKillLevel()
    {
        BootToMenu();
        // A star on levels 1 to 8 unlocks the ninth, which is zero-based index 8.
        for (int id = 1; id <= 8; id++)
        {
            PlayerPrefs.SetInt("ModelLevelStar" + id, 1);
        }
        return EnterLevel(8);
    }

    /// <summary>
    /// Map, level button, detail panel's start button: into the level's scene.
    /// </summary>
    protected static PlayerControl EnterLevel(int index)
    {
        GameLevelsPanel.Show();
        GameLevelsPanel.instance.newLevels[index].StartGame();
        Panel<DemoStartUI>("DemoStartPanel").StartGame();
        DoorClosed();
        return PlayerControl.Instance;
    }
}
