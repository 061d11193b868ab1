using System.Xml.Serialization;
using BrailleTranslationLib.Enums;
using BrailleTranslationLib.Models;
using BrailleTranslationLib.Models.Translators;
using BrailleTranslationLib.Models.Xml;
using BrailleTranslationLib.Services.Interfaces;
using LicensingLib.DI;
using LicensingLib.Services.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace BrailleTranslationLib
{
    /// <summary>
    /// Offers the translators named in the table definitions (BrailleTablesDefinitions.xml) and
    /// builds each on first request. Every translator gets a licence check that asks the licence
    /// service before each translation; once a check has failed, every later one fails too.
    /// </summary>
    public class TranslatorManager
    {
        private const string DefinitionsResource = "BrailleTranslationLib.BrailleTablesDefinitions.xml";

        private readonly List<Translator> _definitions = new();
        private readonly Dictionary<string, IKSBrailleTranslator> _translators = new();
        private readonly Dictionary<string, IMathBackTranslator> _mathTranslators = new();
        private readonly ILicensingManager _licensingManager;
        private bool _licenseCheckFailed;

        /// <summary>
        /// With loadDefinitions false the manager offers no translator.
        /// </summary>
        public TranslatorManager(bool loadDefinitions)
        {
            _licensingManager = new ServiceCollection().RegisterLicensingLibService().BuildServiceProvider()
                .GetRequiredService<ILicensingManager>();
            _licensingManager.LicenseCheckFailedEvent += (sender, e) => _licenseCheckFailed = true;

            if (loadDefinitions)
            {
                using var stream = typeof(TranslatorManager).Assembly.GetManifestResourceStream(DefinitionsResource);
                var translators = (Translators)new XmlSerializer(typeof(Translators)).Deserialize(stream);
                _definitions.AddRange(translators.Translator ?? new List<Translator>());
            }
        }

        public List<string> TranslatorNames =>
            _definitions.Where(t => t.Grade != (int)BrailleGrade.Maths).Select(t => t.Name).ToList();

        public List<string> MathTranslatorNames =>
            _definitions.Where(t => t.Grade == (int)BrailleGrade.Maths).Select(t => t.Name).ToList();

        /// <summary>
        /// Null when no text translator has that name.
        /// </summary>
        public IKSBrailleTranslator GetBrailleTranslator(string name)
        {
            var t = _definitions.FirstOrDefault(d => d.Name == name && d.Grade != (int)BrailleGrade.Maths);
            if (t == null)
                return null;

            if (!_translators.TryGetValue(name, out var translator))
            {
                var config = new TranslatorConfig(t.Name, t.Locale, Enum.Parse<TranslatorType>(t.Type), t.Computer,
                    t.IsLearningTable, t.StripCapitals, t.Grade, t.ForeignLngMethod2Forward,
                    FileOf(t, "forward1"), FileOf(t, "forward2"), FileOf(t, "back1"), FileOf(t, "back2"));
                translator = _translators[name] = new DuxburyBrailleTranslator(config, LicenseCheckFailed);
            }

            return translator;
        }

        /// <summary>
        /// Null when no maths translator has that name.
        /// </summary>
        public IMathBackTranslator GetMathBrailleTranslator(string name)
        {
            var t = _definitions.FirstOrDefault(d => d.Name == name && d.Grade == (int)BrailleGrade.Maths);
            if (t == null)
                return null;

            if (!_mathTranslators.TryGetValue(name, out var translator))
            {
                var type = Enum.Parse<TranslatorType>(t.Type);
                translator = _mathTranslators[name] = type == TranslatorType.FrenchMaths
                    ? new FrenchMathBrailleTranslator(LicenseCheckFailed)
                    : new DuxburyMathBrailleTranslator(new MathTranslatorConfig(t.Name, type, t.TechnicalPassagePrefix,
                        FileOf(t, "back1"), FileOf(t, "back2"), FileOf(t, "secondaryBrailleTable"),
                        FileOf(t, "secondaryScanningControlTable"), FileOf(t, "scrubTable")), LicenseCheckFailed);
            }

            return translator;
        }

        private static string FileOf(Translator translator, string type) =>
            translator.Files?.File?.FirstOrDefault(f => f.Type == type)?.Text ?? string.Empty;

        private bool LicenseCheckFailed()
        {
            _licensingManager.DoLicenseCheck(false);
            return _licenseCheckFailed;
        }
    }
}
