/*
 * Registers the localization services in a Zenject container. It binds the signal manager and the
 * language-changed signal, the PlainLocalizationData asset and its language list, and the
 * LanguageGroups asset. It also binds single instances of the provider, language detector and
 * manager, each to its interfaces and to itself.
 */
using Acme.Localization.Controllers;
using Acme.Localization.Signals;
using UnityEngine;
using Zenject;

namespace Acme.Localization
{
    public class LocalizationInstaller : MonoInstaller
    {
        [SerializeField, Header("Settings")] private PlainLocalizationData _data;
        [SerializeField] private LanguageGroups _groups;

        public override void InstallBindings()
        {
            InstallSignals();

            Container
                .BindInstance(_data);
            // Binding the Language[] array on its own lets consumers inject the language list
            // directly.
            Container
                .BindInstance(_data.Languages);
            Container
                .BindInstance(_groups);

            Container
                .BindInterfacesAndSelfTo<LocalizationProvider>()
                .AsSingle();
            Container
                .BindInterfacesAndSelfTo<Plugins.Extensions.Acme.Localization.Controllers.LanguageDetector>()
                .AsSingle();
            Container
                .BindInterfacesAndSelfTo<LocalizationManager>()
                .AsSingle();
        }

        private void InstallSignals()
        {
            Container
                .BindInterfacesAndSelfTo<SignalManager>()
                .AsSingle();
            Container
                .DeclareSignal<LocalizationSignal.OnLanguageChanged>();
        }
    }
}
