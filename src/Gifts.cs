/*
 * Runs a timed gift cycle: opening a due gift pays coins from a per-index table, advances the
 * index and schedules the next gift after a per-index delay. The index, the next gift time and the
 * doubled flag persist through ObscuredPrefs; they are loaded in Awake and saved after each change
 * and on pause.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;

public class Gifts : SingletonBehaviour<Gifts> {

    public List<ObscuredFloat> timesInSeconds;
    public ObscuredInt giftIndex;
    public DateTime giftTime;
    public int timesTwoFrom;
    public ObscuredBool doubled;
    public List<ObscuredInt> coins;
    public TranslableString hoursTranslation;
    public TranslableString minutesTranslation;
    public TranslableString secondsTranslation;

    private string GIFT_IDEX = "lgUIANSDCV";
    private string GIFT_TIME = "gtAAYBS*OV";
    private string GIFT_DBLD = "gtXWAYDB*O";
    private string dateFormat = "yyyy-MM-dd HH:mm:ss";

    protected override void Awake() {
        base.Awake();
        Load();
    }

    public bool OpenGift() {
        if (!GiftAvailable()) {
            return false;
        }
        Coins.Instance.AddCoins(GiftPrizeAmount(), false);
        giftIndex += 1;
        giftTime = NextGiftTime();
        // For the first timesTwoFrom gifts the flag starts true; after that it starts false, which
        // allows one doubling per opened gift.
        doubled = giftIndex <= timesTwoFrom;
        Save();
        return true;
    }

    public void DoubleGiftPrize() {
        if (giftIndex <= timesTwoFrom) {
            return;
        }
        if (doubled) {
            return;
        }
        doubled = true;
        Save();
        // When the next gift is not yet due, GiftPrizeAmount resolves to the index just paid, so
        // the same amount is added again.
        Coins.Instance.AddCoins(GiftPrizeAmount(), false);
    }

    public bool GiftAvailable() {
        return DateTime.Compare(giftTime, DateTime.Now) < 0;
    }

    public string GiftTimeLeft() {
        if (GiftAvailable())
            return "00:00:00";
        TimeSpan delta = giftTime.Subtract(DateTime.Now);
        // For example, 3m20s left shows minutes and seconds, while 12m left shows minutes only.
        if (delta.Hours == 0) {
            if (delta.Minutes < 5) {
                return delta.Minutes.ToString() + minutesTranslation.Get() + delta.Seconds.ToString() + secondsTranslation.Get();
            }
            return delta.Minutes.ToString() + minutesTranslation.Get();
        }
        return delta.Hours.ToString() + hoursTranslation.Get() + delta.Minutes.ToString() + minutesTranslation.Get();
    }

    public int GiftPrizeAmount() {
        // When a gift is due, giftIndex selects the prize; otherwise the last paid one, giftIndex
        // - 1. An index past the table reuses the last entry: with 3 coins entries, index 5 gives
        // coins[2].
        int index = GiftAvailable() ? (int)giftIndex : giftIndex > 0 ? giftIndex - 1 : (int)giftIndex;
        return index >= coins.Count ? coins[coins.Count - 1] : coins[index];
    }

    void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus) {
            Save();
        }
    }

    void Save() {
        ObscuredPrefs.SetInt(GIFT_IDEX, giftIndex);
        ObscuredPrefs.SetString(GIFT_TIME, giftTime.ToString(dateFormat, CultureInfo.InvariantCulture));
        ObscuredPrefs.SetInt(GIFT_DBLD, doubled == true ? 1 : 0);
    }

    void Load() {
        // The fallback is computed before the saved index is read back, so it uses giftIndex's
        // current value.
        string fallbackStoreDate = NextGiftTime().ToString(dateFormat, CultureInfo.InvariantCulture);
        giftIndex = ObscuredPrefs.GetInt(GIFT_IDEX, 0);
        string datetimeString = ObscuredPrefs.GetString(GIFT_TIME, fallbackStoreDate);
        giftTime = DateTime.ParseExact(datetimeString, dateFormat, CultureInfo.InvariantCulture);
        doubled = ObscuredPrefs.GetInt(GIFT_DBLD, 0) == 1 ? true : false;
    }

    DateTime NextGiftTime() {
        DateTime result = DateTime.Now;
        return result.AddSeconds(giftIndex >= timesInSeconds.Count ? timesInSeconds[timesInSeconds.Count - 1] : timesInSeconds[giftIndex]);
    }
}
