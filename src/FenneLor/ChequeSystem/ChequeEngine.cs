/*
 * Plain data types that describe a cheque layout and the content of one cheque. FieldPosition
 * holds a point and FieldArea holds a box. ToRectangleF is the only computation: it turns a box
 * given relative to the template into a drawing rectangle. ChequeTemplate groups the positions,
 * fonts and settings-key names for one bank's cheque, and ChequeData carries the values, fonts and
 * on/off switches for a single cheque.
 */
using System;
using System.Drawing;

namespace FenneLor.ChequeSystem
{



    /// <summary>
    /// A bare point, used for fields that need only a starting location, such as the date, the
    /// figures or a stamp base.
    /// </summary>
    public struct FieldPosition
    {
        public float X;
        public float Y;
        public FieldPosition(float x, float y) { X = x; Y = y; }
    }

    /// <summary>
    /// A box relative to the cheque's origin, used for fields whose text must fit a given width and
    /// height, such as the payee and the amount in words.
    /// </summary>
    public struct FieldArea
    {
        public float X;
        public float Y;
        public float Width;
        public float Height;

        public FieldArea(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Only the position is shifted; width and height pass through unchanged. Example: an area
        /// at X=10, Y=5, size 80×12, with base (100, 200) and adjustment (2, -1), gives a rectangle
        /// at (112, 204), size 80×12.
        /// </summary>
        public System.Drawing.RectangleF ToRectangleF(float baseX, float baseY, float adjX, float adjY)
        {
            return new System.Drawing.RectangleF(
                baseX + X + adjX,
                baseY + Y + adjY,
                Width,
                Height
            );
        }
    }


    /// <summary>
    /// Holds only data with no behaviour, so every field defaults to zero, false or null until
    /// something fills it.
    /// </summary>
    public class ChequeTemplate
    {
        public int BankId;
        public string BankCode;
        public string SettingsPrefix;
        public string DisplayName;

        public float ChequeWidthMM;
        public float ChequeHeightMM;

        public FieldPosition Date;
        public FieldArea Payee;
        public FieldArea Words;
        public FieldPosition Figures;
        public FieldPosition Cross;
        public FieldPosition CashClearing;
        public FieldPosition NotOver;
        public FieldPosition StampBase;
        public FieldPosition SignatureBase;

        // A/C Payee
        public bool ACPayeeRotateDefault;
        /// <summary>
        /// Two positions for the A/C Payee marking are kept side by side, one for the rotated form
        /// and one for the straight form. ACPayeeRotateDefault selects which form is used by
        /// default, and ACPayeeAngle is the angle for the rotated form.
        /// </summary>
        public FieldPosition ACPayeeRotated;
        public FieldPosition ACPayeeStraight;
        public float ACPayeeAngle;

        // Counter Cheque
        public FieldPosition CounterDate;
        public FieldArea CounterPayee;
        public FieldPosition CounterAmount;
        public FieldArea CounterRemarks;

        public FieldPosition AdvDateDay;
        public FieldPosition AdvDateMonth;
        public FieldPosition AdvDateYear;

        public string DefaultFontName;
        public float DefaultFontSize;
        public System.Drawing.FontStyle DefaultFontStyle;

        public float DefaultTextWidth;
        public float DefaultTextHeight;

        public string ScanImagePath;
        public string CrossText;

        public float ACPayeeRotatedLineY;
        public float ACPayeeStraightLineY;
        public bool StampUseBankXY;
        /// <summary>
        /// These fields store settings key names, not coordinates; the positions themselves are
        /// looked up under these names elsewhere.
        /// </summary>
        public string StampSettingsKeyX;
        public string StampSettingsKeyY;
        public string StampBankKeyX;
        public string StampBankKeyY;
        public string SignSettingsKeyX;
        public string SignSettingsKeyY;
        public float CashCrossFontSize;
        public bool HasAdvDate;
        public bool IsMigrated;
        public string MigratedDate;
        /// <summary>
        /// The Legacy fields are nullable, so null means no value is held for that field. The
        /// current fields above always hold a value.
        /// </summary>
        public FieldPosition? LegacyDate;
        public FieldArea? LegacyPayee;
        public FieldArea? LegacyWords;
        public FieldPosition? LegacyFigures;
        public FieldPosition? LegacyCross;
        public FieldPosition? LegacyCashClearing;
        public FieldPosition? LegacyNotOver;       
        public FieldPosition? LegacyAdvDateDay;
        public FieldPosition? LegacyAdvDateMonth;
        public FieldPosition? LegacyAdvDateYear;
        public FieldPosition? LegacyACPayeeRotated;
        public FieldPosition? LegacyACPayeeStraight;
        public FieldPosition? LegacyStampBase;     
        public FieldPosition? LegacySignatureBase; 
    }

    /// <summary>
    /// The values and switches for printing one cheque; each Draw flag turns one marking on or off
    /// independently of the others.
    /// </summary>
    public class ChequeData
    {
        public string PayeeText;
        public string PayeeRaw;
        public string AmountWordsText;
        public string AmountFiguresText;
        public string CounterAmountText;
        public string NotOverAmountText;
        public string AmountPrefix;
        public string AmountSuffix;

        public DateTime DateValue;
        public bool DateEnabled;
        public string RemarksText;

        public bool PrintCounter;
        public bool DrawBearersCross;
        public bool DrawACPayee;
        public bool DrawCashCross;
        public bool DrawCashWithdrawal;
        public bool DrawClearing;
        public bool DrawNotOver;
        public bool DrawStamp;
        public bool DrawSignature;
        public bool OpenAmount;
        public float StampResX;
        public float StampResY;
        public float SignResX;
        public float SignResY;
        public string CrossString;
        /// <summary>
        /// The fonts are held by reference, so several cheques or fields can share a single Font
        /// instance.
        /// </summary>
        public System.Drawing.Font BankFont;
        public System.Drawing.Font PayeeComboBoxFont;
        public System.Drawing.Font CounterDateFont;
        public System.Drawing.Font CounterPayeeFont;
        public System.Drawing.Font CounterAmountFont;
        public System.Drawing.Font CounterRemarksFont;
        public bool AdvDateEnabled;
        public string SelectedBankName;
    }
}
