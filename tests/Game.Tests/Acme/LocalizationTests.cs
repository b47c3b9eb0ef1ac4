/*
 * Checks the localization code both through a full install and on its data types directly. It
 * covers switching and saving the language, choosing the start language from the system language
 * and language groups, and following substitution chains. It also covers adding and finding keys
 * in the flat and domain-tree data, domain paths, key values and the lookup cache. The constructor
 * calls Fresh, so every test starts with a new save folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acme.Localization;
using Acme.Localization.Enums;
using Acme.Localization.Interfaces;
using Acme.Localization.Signals;
using Plugins.Extensions.Acme.Localization.Controllers;
using UnityEngine;
using Xunit;
using static AcmeTests.AcmeAssets;
using Assert = Xunit.Assert;

#pragma warning disable 612, 618 // LocalizationData is marked obsolete

namespace AcmeTests
{
    public class LocalizationTests
    {
        public LocalizationTests()
        {
            Fresh();
        }

        /// <summary>
        /// A tree with English and Russian and no domains yet; the tests add domains through
        /// AddKey.
        /// </summary>
        private static LocalizationData Tree()
        {
            var data = Asset<LocalizationData>("_domains", new List<Domain>());
            return Widgets.Set(data, "_languages", new[] {Language.English, Language.Russian});
        }

        [Fact]
        public void LanguageSwitchesAtOnceAndIsKept()
        {
            var container = Install();
            var text = container.Resolve<ILocalization>();
            var detector = container.Resolve<LanguageDetector>();
            var fired = 0;
            container.Resolve<LocalizationSignal.OnLanguageChanged>().Listen(() => fired++);

            Assert.Equal("Play", text.Get("Menu.Play"));
            // A missing key comes back as its own name.
            Assert.Equal("Menu.None", text.Get("Menu.None"));
            detector.NextLanguage();
            Assert.Equal("Играть", text.Get("Menu.Play"));
            detector.PreviousLanguage();
            Assert.Equal("Play", text.Get("Menu.Play"));
            // With two languages, stepping back from English wraps round to Russian. The three
            // switches raise OnLanguageChanged three times, and a second Install, reading the same
            // save folder, starts in Russian.
            detector.PreviousLanguage();
            Assert.Equal(3, fired);
            Assert.Equal("Играть", Install().Resolve<ILocalization>().Get("Menu.Play"));
        }

        [Fact]
        public void StartLanguageComesFromSystemThroughGroups()
        {
            Application.systemLanguage = SystemLanguage.Russian;
            Assert.Equal("Играть", Install().Resolve<ILocalization>().Get("Menu.Play"));

            // Fresh gives a new save folder and host, so the second install does not start from
            // the first one's state.
            Fresh();
            Application.systemLanguage = SystemLanguage.Unknown;
            // Texts exist only in Russian and the one group maps English to Russian, yet the key
            // still resolves to its Russian value.
            var container = Install(Texts(Language.Russian), Groups(Language.English, Language.Russian));
            Assert.Equal("Играть", container.Resolve<ILocalization>().Get("Menu.Play"));
        }

        [Fact]
        public void SubstitutionFollowsChainStopsCyclesAndFallsBackToEnglish()
        {
            // Values past the named ones stand for further languages.
            var chain = Groups((Language) 2, (Language) 3, (Language) 3, Language.Russian);
            // With groups 2→3 and 3→Russian, starting from 2 with only Russian available, the
            // search goes 2 to 3 to Russian.
            Assert.Equal(Language.Russian, chain.FindSubstitution(new[] {Language.Russian}, (Language) 2));
            var cycle = Groups(Language.English, Language.Russian, Language.Russian, Language.English);
            // English→Russian and Russian→English form a loop with nothing available, and the
            // search ends on English instead of cycling; with no groups at all it also gives
            // English.
            Assert.Equal(Language.English, cycle.FindSubstitution(new Language[0], Language.Russian));
            Assert.Equal(Language.English, Groups().FindSubstitution(Language.Russian));
        }

        [Fact]
        public void PlainDataAddsFindsAndRefusesTakenNamesAndIds()
        {
            var data = Texts(Language.English, Language.Russian);
            data.Add("Menu.Exit");
            var exit = data.Find("Menu.Exit");
            // A key added by name alone gets a generated 24-character id and one value for each
            // language of the data, in their order.
            Assert.Equal(24, exit.Id.Length);
            Assert.Same(exit, data.Get(exit.Id));
            Assert.Same(exit, data.FindById(exit.Id));
            Assert.Null(data.FindById("none"));
            // An unknown id gives null from FindById but throws from Get.
            Assert.Throws<InvalidOperationException>(() => data.Get("none"));
            Assert.Equal(new[] {Language.English, Language.Russian}, exit.Values.Select(v => v.Language));
            Assert.Equal("ru", data.Code(Language.Russian));
            Assert.Equal(Language.Russian, data.Language("ru"));

            // A key object with a taken name or id is refused with ArgumentException. Adding a
            // taken name as a string throws InvalidOperationException instead; Menu.Play comes
            // from Texts.
            Assert.Throws<ArgumentException>(() => data.Add(new Key {Name = "Menu.Exit", Id = "new"}));
            Assert.Throws<ArgumentException>(() => data.Add(new Key {Name = "Menu.New", Id = exit.Id}));
            Assert.Throws<InvalidOperationException>(() => data.Add("Menu.Play"));
            data.Add(new Key {Name = "Menu.New", Id = "new"});
            Assert.Same(data.Get("new"), data.Find("Menu.New"));
        }

        [Fact]
        public void TreeDataAddsKeysOnPlainAndDottedPaths()
        {
            var data = Tree();
            data.AddKey("ui", "title");
            data.AddKey("ui.menu", "play");
            // A dotted domain path creates each missing level, and "domain:key" addresses a key
            // inside it.
            data.AddKey("a.b", "key");
            var key = data.Get("a.b:key");
            key.Set(Language.English, "K");

            // Only top-level domains are listed, in order of creation; ui.menu sits inside ui.
            Assert.Equal(new[] {"ui", "a"}, data.Domains.Select(d => d.Name));
            Assert.Same(data.Find("ui").Domains[0], data.Find("ui.menu"));
            Assert.Same(key, data.FindKeyById(key.Id));
            // FindById gives the top-level domain holding the key, here "a", not the key itself.
            Assert.Same(data.Find("a"), data.FindById(key.Id));
            Assert.Null(data.Get("ui:none"));
            Assert.Null(data.FindKeyById("none"));
            var play = data.Get("ui.menu:play").Id;
            var title = data.Get("ui:title").Id;
            // Nested domains come before a domain's own keys, so ui.menu.play precedes ui.title.
            // Each line holds the dotted path, the id in brackets and the values separated by
            // semicolons, with the English "K" in the first value field.
            Assert.Equal($"ui.menu.play[{play}];;;\nui.title[{title}];;;\na.b.key[{key.Id}];K;;\n", data.Deserialize());
        }

        [Fact]
        public void DomainPathsAndKeySet()
        {
            var root = new Domain {Name = "ui"};
            var top = root.AddPath("menu", "top");
            // Adding an existing path returns the domain already there instead of creating a
            // second one.
            Assert.Same(top, root.AddPath("menu", "top"));
            Assert.Single(root.Domains);
            Assert.Same(top, root.Path("ui", "menu", "top"));
            Assert.Same(top, root.Path("menu", "top"));
            // Path accepts the root's own name as the first step or leaves it out, but a name that
            // is not a direct child, like top, gives null.
            Assert.Null(root.Path("top"));

            var key = new Key {Name = "k"};
            key.Set(Language.Russian, "р");
            // Setting a language twice replaces its value, and a language never set reads as an
            // empty string.
            key.Set(Language.Russian, "ру");
            Assert.Equal("ру", key.Get(Language.Russian));
            Assert.Equal("", key.Get(Language.English));
            Assert.Single(key.Values);
        }

        [Fact]
        public void CacheFindsAndKeepsMisses()
        {
            var data = Tree();
            data.AddKey("ui", "title");
            var cache = new LocalizationCache(data);
            var title = data.Get("ui:title");
            Assert.Same(title, cache.Find("ui:title"));
            Assert.Same(title, cache.FindById(title.Id));
            Assert.Null(cache.Find("late:key"));

            // The cache was built before late:key existed. After the key is added to the data, the
            // cache still answers null, so a miss is kept.
            data.AddKey("late", "key");
            Assert.NotNull(data.Get("late:key"));
            Assert.Null(cache.Find("late:key"));
        }
    }
}
