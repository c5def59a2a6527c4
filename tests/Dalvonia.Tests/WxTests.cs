using System;
using System.IO;
using Dalvonia.Forms;
using WX;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// The older front's WX windows, built from the Res/*.xrc files the build copies next to the
    /// program; runs under Xvfb.
    /// </summary>
    public class WxTests
    {
        static string ResFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Res", name);
        }

        [Fact]
        public void ThemerReadsEveryColourFromThemeXrc()
        {
            Themer themer = Themer.Get();

            Assert.True(themer.Load(ResFile("Theme.xrc")));

            Assert.True(themer.IsUIThemed);
            Assert.Equal(new Colour(237, 58, 60), themer.NotProtected.BGC);
            Assert.Equal(new Colour(95, 95, 95), themer.SecondLevelTab.Disabled.FGC);
            Assert.Equal(new Colour(106, 116, 218), themer.HyberLink.HoverColour);
        }
    }
}
