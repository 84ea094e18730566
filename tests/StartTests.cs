using System.IO;
using System.Linq;
using Xunit;

/// <summary>The start: the example host's scene and commands, as the README gives them.</summary>
public class StartTests
{
    [Fact]
    public void ReadmeSessionRunsAsWritten()
    {
        string readme = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "README.md"));
        string[] session = readme.Split("<!-- session -->")[1].Split("```")[1].Trim().Split('\n');
        TestGame.NewInstall();
        TestGame.Serve();
        TestGame.Launch(online: true);
        foreach (string command in session) TestGame.Do(command.Trim());

        Assert.DoesNotContain("No active button", TestGame.Log.ToString());
        Assert.DoesNotContain("takes no taps", TestGame.Log.ToString());
        Assert.Equal(120, User.Manage.StageMaxScore);
        Assert.Equal(2, User.Manage.DailyBonusId);
        Assert.Equal(new[] { 3001, 3003 }, User.Manage.UserSkinArray);
        // 15 from the round, 20 for the challenge, 10 from the gift, 10 from the sign-in, 50 for a skin.
        Assert.Equal(5, User.Manage.Gem);
        Assert.Equal(1, SoundManager.Manage.SavePlayState);
        Assert.Equal(6, User.Manage.Operate);
        Assert.True(TestGame.Active("MainCanvas/Window/HallUI(Clone)"));
        TestGame.NoErrors();
    }
}
