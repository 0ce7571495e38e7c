using UnityEngine;
using Xunit;

public class LaunchJobTest : HostTest
{
    [Fact]
    public void LogosThenLoadingThenTheLowQualityField()
    {
        Assert.Contains("Logo1=\"Logo 1\"", Run("wait 1"));
        string secondLogo = Run("wait 1.5");
        Assert.Contains("Logo2=\"Logo 2\"", secondLogo);
        Assert.DoesNotContain("Logo1", secondLogo);
        Assert.Contains("LoadingLabel=\"Loading...\"", Run("wait 1.2"));

        Run("wait 0.3");
        Assert.Contains("--> running level: LacrosseField_Low", Log.ToString());
        Assert.NotNull(Find<GameManager>());
        Assert.Null(Find<LauncherController>());
        Assert.True(QualitySettingsController.DefaultController);
        Assert.Equal(200, Shader.globalMaximumLOD);
        Assert.True(RenderSettings.fog);
        Assert.Equal(FogMode.Exponential, RenderSettings.fogMode);
    }
}
