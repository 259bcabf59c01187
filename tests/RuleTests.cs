/*
 * Checks game rules on components built directly rather than through a running game: each test
 * calls Game.Reset, adds the component to a fresh GameObject, calls its methods in order and
 * asserts on counts, strings and which objects are shown. Progress totals, checkpoint restarts of
 * collectibles and the UI state's menu switching each get one test, with Engine.Frame run where
 * the component does its work per frame.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void L13_L15_ProgressRecordsEachLevelAndTotalsThem()
    {
        Game.Reset();
        TotalProgressTracker progress = new GameObject("GameManager").AddComponent<TotalProgressTracker>();
        progress.AddTrashForLevel(1, 3, 1);
        progress.AddTrashForLevel(2, 4, 2);
        progress.AddTrashForLevel(3, 3, 1);
        progress.AddBabiesForLevel(2, 1);
        progress.AddBabiesForLevel(3, 3);
        Assert.Equal(5, progress.GetTrashCollected());
        Assert.Equal(7, progress.GetTotalTrash());
        Assert.Equal(5, progress.GetBabiesCollected());
        Assert.Equal(9, progress.GetTotalBabies());
    }

    [Fact]
    public void L10_L12_CollectiblesRestartOnlyYoungSinceTheCheckpoint()
    {
        Game.Reset();
        Collectibles collectibles = new GameObject("Level").AddComponent<Collectibles>();
        PennyBaby[] young = new PennyBaby[4];
        // Each young starts with its collider and renderer off, so any that are on after Restart
        // were turned back on by it.
        for (int i = 0; i < young.Length; i++)
        {
            GameObject baby = new GameObject("BabyPickup" + i);
            baby.AddComponent<Collider2D>().enabled = false;
            baby.AddComponent<SpriteRenderer>().enabled = false;
            young[i] = baby.AddComponent<PennyBaby>();
        }
        collectibles.AddBaby(young[0]);
        collectibles.NewCheckpointEntered();
        collectibles.AddBaby(young[1]);
        // Only young[1] was taken after the checkpoint, so Restart undoes it alone: the count
        // drops to 1, and young[1] is shown and collidable again while young[0] stays hidden.
        collectibles.Restart();
        Assert.Equal(1, collectibles.babiesCollected);
        Assert.Equal("1", collectibles.GetBabiesCollectedToString());
        Assert.True(young[1].GetComponent<SpriteRenderer>().enabled && young[1].GetComponent<Collider2D>().enabled);
        Assert.False(young[0].GetComponent<SpriteRenderer>().enabled);

        // A fourth young is counted, but only three slots exist.
        collectibles.AddBaby(young[1]);
        collectibles.AddBaby(young[2]);
        collectibles.AddBaby(young[3]);
        Assert.Equal(4, collectibles.babiesCollected);
        Assert.Equal("3", collectibles.GetBabiesCollectedToString());

        collectibles.AddTrash(5);
        collectibles.totalTrashOnLevel = 3;
        Assert.Equal("1/3", collectibles.GetTrashCollectedToString());
    }

    [Fact]
    public void U1_UIStateShowsOnlyTheCurrentMenu()
    {
        Game.Reset();
        string[] names = { "UI_MainMenu", "UI_LevelSelect", "UI_OptionsMenu", "UI_Playing", "UI_PauseMenu", "UI_LevelComplete" };
        foreach (string name in names)
        {
            new GameObject(name);
        }
        // A menu set in the inspector is kept though it is inactive at the start.
        GameObject levelSelect = GameObject.Find("UI_LevelSelect");
        levelSelect.SetActive(false);
        UIState state = new GameObject("UIState").AddComponent<UIState>();
        // The field is private, so reflection assigns the deactivated object to it directly, as
        // the inspector would.
        typeof(UIState).GetField("levelSelectMenu", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(state, levelSelect);
        state.currentUI = UIState.GameUIState.Options;
        state.isPlaying = true;
        Engine.Frame();
        // FindAll keeps the order of names, so the expected arrays list menus in that order; in
        // Options while playing, the playing UI shows alongside the options menu.
        Assert.Equal(new[] { "UI_OptionsMenu", "UI_Playing" }, System.Array.FindAll(names, Game.Shown));

        state.currentUI = UIState.GameUIState.Paused;
        state.isPlaying = false;
        Engine.Frame();
        // Once paused and no longer playing, the playing UI is hidden along with every other menu.
        Assert.Equal(new[] { "UI_PauseMenu" }, System.Array.FindAll(names, Game.Shown));

        state.currentUI = UIState.GameUIState.LevelSelect;
        Engine.Frame();
        // The level select object was deactivated before the UIState was created, yet it shows
        // here.
        Assert.Equal(new[] { "UI_LevelSelect" }, System.Array.FindAll(names, Game.Shown));
    }
}
