/*
 * Checks that the tool object obtained from ApplicationConfig returns buy and contact links that
 * parse as absolute, well-formed URIs.
 */
using System;
using Xunit;

namespace DocumentOprations.Tests
{
    public class ApplicationConfigTests
    {
        [Fact]
        public void BuyAndContactLinksComeFromTheSettings()
        {
            var tool = ApplicationConfig.GetObject.GetToolObject();

            Assert.True(Uri.IsWellFormedUriString(tool.GetBuyLink(), UriKind.Absolute));
            Assert.True(Uri.IsWellFormedUriString(tool.GetContactLinks(), UriKind.Absolute));
        }
    }
}
