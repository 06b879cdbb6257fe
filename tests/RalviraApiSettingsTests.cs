/*
 * Checks RalviraApiSettings. Each environment has a fixed service URL, and the OAuth URLs are
 * built from that base by adding resource paths. An assigned BaseApiServiceUrl counts only under
 * Custom. OnChanged and IsDirty respond only to a value that really differs. Equals weighs every
 * setting, not just the key and secret.
 */
using System.Collections.Generic;
using Ralvira;
using Xunit;

namespace VeltaLix.Tests
{
    public class RalviraApiSettingsTests
    {
        [Fact]
        public void EachEnvironmentHasItsServiceAndOAuthUrlsWithTheDefaultResourcePaths()
        {
            var live = new RalviraApiSettings { Environment = RalviraEnvironment.Live };
            Assert.Equal("https://api.ralvira.com/services", live.BaseApiServiceUrl);
            Assert.Equal("https://api.ralvira.com/services/oauth/access_token", live.AccessTokenUrl);
            Assert.Equal("https://api.ralvira.com/services/oauth/authorize", live.AuthorizeUrl);
            Assert.Equal("https://api.ralvira.com/services/oauth/request_token", live.RequestTokenUrl);

            Assert.Equal("https://development.example/services", new RalviraApiSettings { Environment = RalviraEnvironment.Development }.BaseApiServiceUrl);
            // A settings object built without an Environment gives the staging URL, the same one
            // Rehearsal gives.
            Assert.Equal("https://staging.ralvira.com/services", new RalviraApiSettings().BaseApiServiceUrl);
            Assert.Equal("https://staging.ralvira.com/services", new RalviraApiSettings { Environment = RalviraEnvironment.Rehearsal }.BaseApiServiceUrl);
        }

        [Fact]
        public void OnlyACustomEnvironmentTakesAServiceUrl()
        {
            // Under Live the assigned URL is not used: reading BaseApiServiceUrl still gives the
            // live address.
            var live = new RalviraApiSettings { Environment = RalviraEnvironment.Live, BaseApiServiceUrl = "http://127.0.0.1:1/x" };
            Assert.Equal("https://api.ralvira.com/services", live.BaseApiServiceUrl);

            var custom = new RalviraApiSettings { Environment = RalviraEnvironment.Custom, BaseApiServiceUrl = "http://127.0.0.1:1/x" };
            Assert.Equal("http://127.0.0.1:1/x/oauth/access_token", custom.AccessTokenUrl);
        }

        [Fact]
        public void OnChangedFiresOnlyOnARealChange()
        {
            var settings = new RalviraApiSettings("key", "secret");
            var changes = new List<string>();
            settings.OnChanged += args => changes.Add(args.SettingName + "=" + args.SettingValue);

            // Assigning the key the constructor already set, and a false ConsumerIsTrusted, counts
            // as no change: no event is raised and IsDirty stays false.
            settings.ApiKey = "key";
            settings.ConsumerIsTrusted = false;
            Assert.Empty(changes);
            Assert.False(settings.IsDirty);

            settings.ApiKey = "other";
            settings.ConsumerIsTrusted = true;
            // Each real change is reported once, in the order made, with its value as text, so the
            // bool arrives as True.
            Assert.Equal(new[] { "ApiKey=other", "ConsumerIsTrusted=True" }, changes);
            Assert.True(settings.IsDirty);
        }

        [Fact]
        public void EqualsComparesEverySetting()
        {
            Assert.True(new RalviraApiSettings("key", "secret").Equals(new RalviraApiSettings("key", "secret")));
            Assert.False(new RalviraApiSettings("key", "secret").Equals(new RalviraApiSettings("key", "other")));
            // Two default objects stop being equal once only ApiTimeout differs. Comparing with
            // null gives false rather than throwing.
            Assert.False(new RalviraApiSettings().Equals(new RalviraApiSettings { ApiTimeout = 5 }));
            Assert.False(new RalviraApiSettings().Equals(null));
        }
    }
}
