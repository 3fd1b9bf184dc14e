/*
 * Drives the licence flow through the host, each test in its own empty data folder. With no
 * licence file the start goes from scene 0 straight to scene 4; key 1234 registers and writes
 * prefs/prefs.bin, while 123 leaves submit off and 4321 shows the invalid-key text and writes
 * nothing. A file naming another machine is deleted on start, and confirming deactivation deletes
 * the file and returns to scene 4.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class LicenceTests : Player
{
    [Fact]
    public void WithoutLicenceTheStartSendsToRegistration()
    {
        Assert.Equal("scene 0\nscene 4\n", Restart());
        Assert.Equal("4 btnRegistrationSubmit [button off]", Line("btnRegistrationSubmit"));
    }

    [Fact]
    public void OnlyTheAcceptedKeyRegistersThisMachine()
    {
        Assert.Contains("[button off]", Do("type keyField 123", "show"));
        var wrong = Do("type keyField 4321", "click btnRegistrationSubmit", "show");
        Assert.Contains("txtInvalidKey \"", wrong);
        Assert.DoesNotContain("scene 0", wrong);
        Assert.False(File.Exists(LicencePath));

        Assert.Contains("scene 0", Register());
        Assert.Equal("3 btnAppStart [button]", Line("btnAppStart"));
        using var file = File.OpenRead(LicencePath);
        var saved = (PrefsGameData)new BinaryFormatter().Deserialize(file);
        // The saved id must decrypt to this machine's SystemInfo.deviceUniqueIdentifier.
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, new AESEncryption().AES_Decryption(saved.idMachine));
    }

    [Fact]
    public void LicenceOfAnotherMachineIsDeleted()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(LicencePath));
        using (var file = File.Create(LicencePath))
            new BinaryFormatter().Serialize(file, new PrefsGameData { idMachine = new AESEncryption().AES_Encryption("another-machine") });

        Assert.Equal("scene 0\nscene 4\n", Restart());
        Assert.False(File.Exists(LicencePath));
    }

    [Fact]
    public void DeactivateShowsThePanelAndDeletesTheLicence()
    {
        Register();
        var panel = Do("click btnDeactive", "show");
        Assert.Contains("btnDeactiveConfirm [button]", panel);
        Assert.DoesNotContain("btnAppStart", panel);
        // A second click on btnDeactive hides the panel again.
        Assert.Contains("btnAppStart [button]", Do("click btnDeactive", "show"));
        Assert.DoesNotContain("btnDeactiveConfirm", Do("show"));

        Assert.Contains("scene 4", Do("click btnDeactive", "click btnDeactiveConfirm"));
        Assert.False(File.Exists(LicencePath));
    }
}
