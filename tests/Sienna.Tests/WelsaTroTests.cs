using System.Collections;
using WelsaTro;
using Xunit;

public class WelsaTroTests
{
    [Fact]
    public void LonDeviceOwnsNoDevicesWhenNew()
    {
        Assert.Empty(new CLonDevice().ownedDevices);
    }
}
