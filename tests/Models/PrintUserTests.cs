/*
 * Checks that a PrintUser survives the trip through its initParams string. ReadBack splits
 * ToString's output the way the client does and builds a new PrintUser from the resulting
 * dictionary. One test fills the fields the client reads, skin included, and compares them; the
 * other leaves out the skin and expects null back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Skin;
using Xunit;

namespace Sitecore.PriveVo.Tests.Models
{
    public class PrintUserTests
    {
        // The login page hands the client PrintUser.ToString() as initParams; the client reads it
        // back, as Silverlight splits initParams, into new PrintUser(IDictionary).
        private static PrintUser ReadBack(PrintUser user)
        {
            // Each pair is split on its first '=' only, so a value may contain '=' but not ',';
            // ToDictionary throws on a repeated key.
            var values = user.ToString().Split(',').Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => p[0].Trim(), p => p[1].Trim());
            return new PrintUser(values);
        }

        [Fact]
        public void UserStringReadsBack()
        {
            var skin = Guid.NewGuid();
            var user = new PrintUser
            {
                UserId = "sitecore\\editor", UserName = "editor", FullName = "Ed Itor", IsAdmin = true,
                IsAuthenticated = true, MediaStartPath = "/sitecore/media library", ImagesStartPath = "/images",
                ProjectsStartPath = "/projects", Email = "ed@example.org", ContentLanguage = "de",
                Skin = new SkinItem { ID = skin }
            };

            var back = ReadBack(user);

            Assert.Equal(user.UserId, back.UserId);
            Assert.Equal(user.FullName, back.FullName);
            Assert.True(back.IsAdmin);
            Assert.True(back.IsAuthenticated);
            Assert.Equal(user.MediaStartPath, back.MediaStartPath);
            Assert.Equal(user.ProjectsStartPath, back.ProjectsStartPath);
            Assert.Equal(user.Email, back.Email);
            Assert.Equal("de", back.ContentLanguage);
            Assert.Equal(skin, back.Skin.ID);
            // UserSessionId is not set in the initializer, so this checks that whatever value it
            // starts with also comes back.
            Assert.Equal(user.UserSessionId, back.UserSessionId);
        }

        [Fact]
        public void UserWithoutSkinReadsBackWithoutSkin()
        {
            var back = ReadBack(new PrintUser { UserId = "sitecore\\editor" });

            Assert.Null(back.Skin);
            Assert.Equal("sitecore\\editor", back.UserId);
        }
    }
}
