/*
 * Validation result with a probability, a success flag, possibly missing items, Gaussian weight
 * statistics and raw validation data. Its reason is held as a key and read back as localized text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Shared.MivaLin.Model;
using static Shared.Enums;

namespace Shared
{
    public class ValidationDetails
    {
        public double probability { get; set; }
        public bool isSuccessfull { get; set; }
        public List<GuessedItem> possibleMissingItems { get; set; }
        public GaussianValidatorResult gaussianValidatorResult { get; set; }
        public List<ValidationData> validationData { get; set; }


        /// <summary>
        /// Raw reason key. validationReadonKey returns it unchanged, and the validationReason
        /// setter writes it, which is how JSON deserialization fills it.
        /// </summary>
        private String _reason;

        public String validationReadonKey
        {
            get { return _reason; }
        }

        public String validationReason
        {
            // A null or empty key reads as "Unknown"; otherwise the key is looked up through
            // LanguageUtils.
            get {
                if (String.IsNullOrEmpty(_reason))
                {
                    return "Unknown";
                }
                return getFormattedReason(_reason);
            }
            set
            {
                _reason = value;
            }
        }

        /// <summary>
        /// Follows Newtonsoft's ShouldSerialize convention: returning false keeps the localized
        /// text out of serialized JSON, while the raw key still goes out as validationReadonKey.
        /// </summary>
        public bool ShouldSerializevalidationReason()
        {
            return false;
        }

        
        private String getFormattedReason(String reason)
        {
            return LanguageUtils.LocalizedString(reason);
        }

    }


    public class GaussianValidatorResult
    {
        public double grossWeight { get; set; }
        public double realWeight { get; set; }
        public double stdDev { get; set; }
    }

    public class WeightSignatureDataExtender
    {
        public String vsc { get; set; }
        public List<Sample> samples { get; set; }
        public double avgWeight { get; set; }
        public double stdDev { get; set; }
    }

}
