/*
 * Loads NettoCalcDuplo rows through a generated SELECT, optionally limited to a set of tool
 * numbers, and computes how much of a tool's life each duplo uses. GetCalculatedRequiredToolLife
 * takes the duplo's own RequiredToolLife and lowers it by one for each duplo in the list whose
 * SiblingToolListToolNr points at it. The string and remaining-life methods build on that result.
 * GetCommitedRemainingToolLife sets OriginalToolLife on the duplo it is given, and later calls for
 * sibling duplos read that value, so results depend on the order of calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [ComVisible(false)]
    // ReSharper disable once InconsistentNaming
    public class NettoCalcDuploList : WTDataBoundList<NettoCalcDuplo>
    {
        /// <summary>
        /// Stays null for the first two constructors; null or empty adds no WHERE clause to the
        /// query.
        /// </summary>
        private readonly List<int> toolFilter;

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public NettoCalcDuploList()
            : base()
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public NettoCalcDuploList(WTDataProvider wtdp)
            :base(wtdp)
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public NettoCalcDuploList(WTDataProvider wtdp, List<int> tools)
            : base(wtdp)
        {
            toolFilter = tools;
        }

        protected override string GetQuery()
        {
            // For tools {3, 7} this gives "WHERE ToolDuplos.ToolNr IN (3,7)".
            string filterString = toolFilter != null && toolFilter.Any() ? "WHERE ToolDuplos.ToolNr IN (" + string.Join(",", toolFilter.Select(n => n.ToString()).ToArray()) + ")" : "";
            // Column list and table come from the item's metadata, and rows are ordered by the key
            // column.
            return string.Format("SELECT {0}, {1} FROM {2} ", ItemKeyName,
                ItemDBMeta.GetFieldsAsString("", false, true), ItemTableName) +
                filterString +
                string.Format("ORDER BY {0};", ItemKeyName);
        }

        /// <summary>
        /// Berechnet den für diesen Duplo erforderlichen Zeitanteil der Werkzeug-Standzeit.
        /// </summary>
        public float GetCalculatedRequiredToolLife(NettoCalcDuplo duplo)
        {
            // Duplos without their own ToolListToolNr use no tool life.
            if (duplo.ToolListToolNr == 0)
            {
                return 0;
            }

            // When no duplo in the list names this one as its sibling, the stored share is
            // returned unchanged.
            if (this.All(dup => dup.SiblingToolListToolNr != duplo.ToolListToolNr))
            {
                return duplo.RequiredToolLife;
            }

            // Takes away one whole unit for each sibling; for RequiredToolLife 2.5 and two
            // siblings this is 0.5, and with four siblings it is -1.5, which the next line clamps
            // to 0.
            float calculatedRequiredToolLife = duplo.RequiredToolLife - this.Count(dup => dup.SiblingToolListToolNr == duplo.ToolListToolNr);

            return calculatedRequiredToolLife < 0
                ? 0
                : calculatedRequiredToolLife;
        }

        /// <summary>
        /// Liefert den für diesen Duplo erforderlichen Zeitanteil der Werkzeug-Standzeit als Stringrepräsentation in Prozent.
        /// </summary>
        public string GetCalculatedRequiredToolLifeString(NettoCalcDuplo duplo)
        {
            // 0.5 is shown as 50 percent with no decimals, in the current culture's percent
            // pattern.
            return duplo.ToolListToolNr == 0
                ? "-"
                : this.GetCalculatedRequiredToolLife(duplo).ToString("P0", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Berechnet die nach diesem Duplo rechnerisch noch verbleibende Lebensdauer eines einzusetzenden Werkzeugs.
        /// </summary>
        public float GetCalculatedRemainingToolLife(NettoCalcDuplo duplo)
        {
            // With ToolLife 1 and a calculated share of 0.5, the result is 0.5.
            return duplo.ToolLife - this.GetCalculatedRequiredToolLife(duplo);
        }

        /// <summary>
        /// Die nach Durchführung des Duplos noch verbleibende werkzeugspezifische Lebensdauer 
        /// wird bei Tool-Duplos derselben ToolListTool-Nr kummulativ berechnet.
        /// </summary>
        public float GetCommitedRemainingToolLife(NettoCalcDuplo duplo)
        {
            // Duplos with their own ToolListToolNr record their current ToolLife as committed and
            // return their stored RemainingToolLife.
            if (duplo.ToolListToolNr != 0)
            {
                duplo.OriginalToolLife = duplo.ToolLife;
                return duplo.RemainingToolLife;
            }

            // Duplos that have neither their own number nor a sibling keep their full ToolLife.
            if (duplo.SiblingToolListToolNr == null)
            {
                return duplo.ToolLife;
            }

            int toolListToolNr = duplo.SiblingToolListToolNr.Value;

            // First throws InvalidOperationException when no duplo in the list has that
            // ToolListToolNr.
            NettoCalcDuplo reference = this.First(dup => dup.ToolListToolNr == toolListToolNr);
            // Uses the reference's committed life if it has one, otherwise its current ToolLife;
            // for RequiredToolLife 1.5 and OriginalToolLife 1 this starts at 0.5.
            float overallRequiredTool = reference.RequiredToolLife - (reference.OriginalToolLife ?? reference.ToolLife);

            // Only siblings that were committed earlier are counted, and the duplo itself is
            // skipped; one earlier sibling with OriginalToolLife 0.2 takes 0.5 down to 0.3, so a
            // ToolLife of 1 returns 0.7.
            foreach (var nextDuplo in this
                .Where(dup => dup.SiblingToolListToolNr == toolListToolNr && dup.OriginalToolLife != null && !ReferenceEquals(dup, duplo))
                )
            {
                overallRequiredTool -= nextDuplo.OriginalToolLife.Value;
            }

            // Marks this duplo as committed so that later calls for its siblings subtract its
            // life.
            duplo.OriginalToolLife = duplo.ToolLife;
            return duplo.ToolLife - overallRequiredTool;
        }
    }
}
