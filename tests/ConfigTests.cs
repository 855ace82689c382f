/*
 * Checks the configuration tables: the fields and defaults that ConfObj.CreateById reads for
 * equipment, drops, talks and tasks, and an empty recipe table. Also checks a JSON round trip
 * through LocalData.WriteToLocal and the small scripts of the MainMenu level.
 */
using System.IO;
using System.Text;
using fastJSON;
using MyNamespace;
using UnityEngine;
using Xunit;

public class ConfigTests : GameTest
{
    [Fact]
    public void EquipmentEntriesReadTheirFieldsWithDefaultsAndBuyPriceThreeTimesSell()
    {
        var sword = ConfObj.CreateById<EquipObj>(0);
        Assert.Equal("装备0", sword.name);
        Assert.Equal(0, sword.Type);
        Assert.Equal(20, sword.sellcharge);
        // The buy price of 60 is three times the sell price of 20.
        Assert.Equal(60, sword.buycharge);
        Assert.Equal(2, sword.AddpowerNum);
        Assert.Equal(0, sword.AdddodgeNum);
        Assert.True(sword.cansell);
        Assert.False(sword.IsQuestItm);
        Assert.Equal(1, ConfObj.CreateById<EquipObj>(500).Type);
        Assert.Equal(2, ConfObj.CreateById<EquipObj>(560).Type);
    }

    [Fact]
    public void RecipeTableIsLoadedEmptySoAnyIdIsMissing()
    {
        Assert.NotNull(LocalData.Conf.GetValue<JsonObject>("fmItm"));
        // The fmItm table exists but holds no entries, so creating id 0 throws a
        // NullReferenceException.
        Assert.Throws<System.NullReferenceException>(() => ConfObj.CreateById<FmItmObj>(0));
    }

    [Fact]
    public void DropRollPicksByCumulativePercentIncludingTheUpperBound()
    {
        var drop = ConfObj.CreateById<DropItmObj>(1);
        Assert.Equal(3, drop.allItmNum);
        UnityEngine.Random.Source = new Rolls(20);
        // Roll 20 picks 6 and roll 21 picks 501, so a roll equal to a cumulative bound stays in
        // the lower entry. Roll 71 passes every entry and gives -1.
        Assert.Equal(6, drop.GetDropItmId());
        UnityEngine.Random.Source = new Rolls(21);
        Assert.Equal(501, drop.GetDropItmId());
        UnityEngine.Random.Source = new Rolls(71);
        Assert.Equal(-1, drop.GetDropItmId());
    }

    [Fact]
    public void TalkAndTaskEntriesGiveTextLengthsAndMissingFieldsAsMinusOne()
    {
        Assert.Equal("对话114", ConfObj.CreateById<GameTalkObj>(114).TalkText);
        var task = ConfObj.CreateById<GameTaskObj>(1);
        Assert.Equal(2, task.taskType);
        Assert.Equal("任务1", task.TaskName);
        Assert.Equal(32, task.talkStart);
        Assert.Equal(1, task.talkStartLong);
        Assert.Equal(0, task.needTaskID);
        Assert.Equal(543, task.needItmId[0]);
        Assert.Equal(2, task.needItmNum[0]);
        // Missing needed-item entries and itmId2 read as -1, and a missing enemy name reads as
        // empty.
        Assert.Equal(-1, task.needItmId[4]);
        Assert.Equal(-1, task.itmId2);
        Assert.Equal(string.Empty, task.NeedEmyName);
    }

    [Fact]
    public void WriteToLocalWritesJsonThatParsesBack()
    {
        var path = Path.GetTempFileName();
        var table = LocalData.Conf.GetValue<JsonObject>("dropItm");
        LocalData.WriteToLocal(table, path, Encoding.UTF8);
        var back = (JsonObject)JSON.Instance.Parse(File.ReadAllText(path, Encoding.UTF8));
        // The temp file is deleted before the assertions, so a failing one does not leave it
        // behind.
        File.Delete(path);
        Assert.Equal(table.Count, back.Count);
        // The parser returns whole numbers as int, so GetValue<int> needs no conversion.
        Assert.Equal(7, back.GetValue<int>("7/npcType"));
        Assert.Equal(table.GetValue<System.Collections.IList>("7/probList"), back.GetValue<System.Collections.IList>("7/probList"));
    }

    [Fact]
    public void SmallScriptsRunInTheMainMenu()
    {
        Start("MainMenu");
        // The text grows letter by letter: one letter after the start, two after 5 frames, and the
        // whole line after 150 more.
        Assert.Equal("h", Text("TextInput"));
        Frames(5);
        Assert.Equal("he", Text("TextInput"));
        Frames(150);
        Assert.Equal("hello , i am ari", Text("TextInput"));

        Assert.False(Get<Animator>("TestAnim").GetBool("atk"));
        // Tap holds a for the next frame only, which is enough to set the atk flag.
        Input.Tap("a");
        Frames(1);
        Assert.True(Get<Animator>("TestAnim").GetBool("atk"));

        var old = Obj("OneBut2");
        // Pressing OneBut destroys the old OneBut2 and shows a new, distinct one.
        Press("OneBut");
        Assert.True(old == null);
        Assert.True(Obj("OneBut2").activeSelf);
        Assert.NotSame(old, Obj("OneBut2"));
        NoErrors();
    }
}
