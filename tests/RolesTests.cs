using System.IO;
using UnityEngine;
using Xunit;

public class RolesTests : EngineTest
{
    [Fact]
    public void ScratchConfig()
    {
        RolePropertyManager m = Spawn<RolePropertyManager>();
        m.CreateRolePropertyConfig();
        string written = File.ReadAllText(Path.Combine(Application.persistentDataPath, "Resources", "RolePropertysConfig.json"));
        File.WriteAllText("/tmp/roles2-written.json", written);
        Assert.Equal(File.ReadAllText("/work/main/Resources/RolePropertysConfig.json"), written);
    }
}
