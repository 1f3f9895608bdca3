using RedBean;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RedBeanTests
{
    [Fact]
    public void SettingsAreReadFromTheShippedFile()
    {
        Host.Unload();
        GameObject scene = new GameObject("Scene");
        scene.SetActive(false);
        RedBeanGameManager manager = scene.AddComponent<RedBeanGameManager>();
        scene.SetActive(true);

        Assert.Equal(10, manager.cooking_duration);
        Assert.Equal(3, manager.cook_shake_count);
    }
}
