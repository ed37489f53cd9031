/*
 * Defines a template that matches every citation and stays fixed in place. It reports position 0
 * and refuses moves and renames. It serializes as a Template element marked as the fallback type,
 * with the base class writing its content inside.
 */
using System;
using System.Xml;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public class FallbackTemplate : Template
    {
        #region Constructors

        internal FallbackTemplate(TemplateUseCase useCase) : base(useCase) {}
        /// <summary>
        /// Rebuilds the template from XML, passing the reader and the saved schema version to the
        /// base class.
        /// </summary>
        internal FallbackTemplate(TemplateUseCase useCase, XmlReader r, Version savedSchemaVersion) : base(useCase, r, savedSchemaVersion) {}

        #endregion

        #region Properties

        public override bool CanMoveDown
        {
            get { return false; }
        }

        public override bool CanMoveUp
        {
            get { return false; }
        }

        public override bool HasUserDefinedName
        {
            get { return false; }
        }

        public override string Name
        {
            get { return "(Fallback template.)"; }
            // The getter returns a fixed, non-localized string and the setter always throws;
            // NameLocalized supplies the display text from resources instead.
            set { throw new InvalidOperationException("Cannot change the name of the fallback template."); }
        }

        public override string NameLocalized
        {
            get { return StyleEditor.FallbackTemplateName; }
        }

        public override int PositionInTemplateUseCase
        {
            get { return 0; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Matches any citation, including null, because the argument is never read.
        /// </summary>
        public override bool IsTemplateForCitation(Citation citation)
        {
            return true;
        }

        public override void MoveDown()
        {
            throw new InvalidOperationException("Cannot change the position of a fallback template.");
        }

        public override void MoveUp()
        {
            throw new InvalidOperationException("Cannot change the position of a fallback template.");
        }

        #endregion

        #region Serialization

        /// <summary>
        /// The type attribute is written before base.Save so it sits on the opening Template
        /// element, ahead of anything the base class emits.
        /// </summary>
        protected override void Save(XmlWriterSafe w)
        {
            w.WriteStartElement("Template");
            w.WriteAttributeString("type", "Fallback");
            base.Save(w);
            w.WriteEndElement();
        }

        #endregion
    }
}
