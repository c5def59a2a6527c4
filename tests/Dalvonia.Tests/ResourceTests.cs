using System.Drawing;
using System.Resources;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>The texts and pictures of Rescources.dll, found beside the program as DalvoniaResource loads it.</summary>
    public class ResourceTests
    {
        [Fact]
        public void Texts_and_pictures_come_from_the_resource_assembly()
        {
            CoreTestData.Use();
            ResourceManager oManager = null;
            Assert.True(DalvoniaResource.GetResInstance(ref oManager));

            Assert.Equal("NO_SUCH_ID", GHelper.GetResourceString("NO_SUCH_ID"));
            Assert.IsType<Icon>(GHelper.GetResourceObject("CLOUD_MAIN"));
            Assert.IsAssignableFrom<Image>(GHelper.GetResourceObject("IMG_DONE"));
        }
    }
}
