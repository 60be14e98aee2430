/*
 * Copies game state held in the static fields of CONTROLLER, AchievementList, UserProfileList,
 * UserStarCaps and PowerUpPoints into Unity PlayerPrefs. Most values are stored as '|'-delimited
 * strings, and some as hand-built XML-like text. Every method is static and keeps no state of its
 * own: it reads the current static values and overwrites one or more keys. Most methods return
 * without writing when CONTROLLER.STORE is "facebook", but the challenge-login and version methods
 * have no such check. The mode-dependent methods pick a key prefix from CONTROLLER.gameMode and
 * write nothing for any mode other than the ones they test.
 */
using System;
using UnityEngine;

[Serializable]
public class SavePlayerPrefs
{
    /// <summary>
    /// The position of each value is the stored format. Inserting or reordering a field shifts
    /// every later index for whatever splits this string on '|'.
    /// </summary>
    public static void SetAchievementList()
    {
        // For the "facebook" store nothing is written, and any keys saved earlier keep their old
        // contents.
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        string achievementString = String.Empty;
        achievementString += (AchievementList.RunMargin + "|");
        achievementString += (AchievementList.HatrickFours + "|");
        achievementString += (AchievementList.MaidenOverWicket + "|");
        achievementString += (AchievementList.GoodRunRate + "|");
        achievementString += (AchievementList.Century + "|");
        achievementString += (AchievementList.StrikeRate + "|");
        achievementString += (AchievementList.OverMargin + "|");
        achievementString += (AchievementList.HalfCentury + "|");
        achievementString += (AchievementList.HatrickSixes + "|");
        achievementString += (AchievementList.WonOneMatch + "|");
        achievementString += (AchievementList.SixWickets + "|");
        achievementString += (AchievementList.HatrickWickets + "|");
        achievementString += (AchievementList.MaxSixes + "|");
        achievementString += (AchievementList.SixFours + "|");
        achievementString += (AchievementList.SixSixes + "|");
        achievementString += (AchievementList.NoLossWin + "|");
        achievementString += (AchievementList.WonInARow + "|");
        achievementString += (AchievementList.LostOneMatch + "|");
        achievementString += (AchievementList.MaidenOver + "|");
        achievementString += (AchievementList.GoldenDuck + "|");
        achievementString += (AchievementList.MaxRunsInAOver + "|");
        achievementString += (AchievementList.GivenHatrickSixes + "|");
        achievementString += (AchievementList.WithoutBoundary + "|");
        achievementString += (AchievementList.MaxNoball + "|");
        achievementString += (AchievementList.MaxWides + "|");
        achievementString += (AchievementList.AllOut + "|");
        // The last of the 27 values gets no trailing separator, so Split('|') on the result yields
        // exactly 27 parts.
        achievementString += AchievementList.LoseInARow;
        PlayerPrefs.SetString("Achievements", achievementString);

        // The two streak counters go under a separate key, for example "3|0" for three wins in a
        // row and no losses in a row.
        string achievementVarString = String.Empty;
        achievementVarString += (AchievementList.NoOfWinInRow + "|");
        achievementVarString += AchievementList.NoOfLoseInRow;
        PlayerPrefs.SetString("AchievementsVar", achievementVarString);
    }

    /// <summary>
    /// Writes twelve profile statistics in the fixed order below.
    /// </summary>
    public static void SetProfileList()
    {
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        string profileString = String.Empty;
        profileString += (UserProfileList.MatchesPlayed + "|");
        profileString += (UserProfileList.TimeInGame + "|");
        profileString += (UserProfileList.MatchesWon + "|");
        profileString += (UserProfileList.MatchesLost + "|");
        profileString += (UserProfileList.RunsScored + "|");
        profileString += (UserProfileList.BallsFaced + "|");
        profileString += (UserProfileList.Sixes + "|");
        profileString += (UserProfileList.Fours + "|");
        profileString += (UserProfileList.RunsGiven + "|");
        profileString += (UserProfileList.BallsBowled + "|");
        profileString += (UserProfileList.WicketsTaken + "|");
        // The last field also gets a trailing '|', so splitting this string gives 13 parts with an
        // empty final one, unlike the achievement string.
        profileString += (UserProfileList.ExtrasBowled + "|");
        PlayerPrefs.SetString("Profiles", profileString);
    }

    /// <summary>
    /// Only resets the LoginDone flag to 0. The other login keys written by SetChallengeLoginMode
    /// are left as they are. There is no "facebook" check here, so it runs for every store.
    /// </summary>
    public static void SetChallengeLogin()
    {
        PlayerPrefs.SetInt("LoginDone", 0);
    }

    /// <summary>
    /// Sets InitialLogin in memory and stores LoginDone = 1 together with the login identity
    /// fields. Like SetChallengeLogin, it has no store check.
    /// </summary>
    public static void SetChallengeLoginMode()
    {
        CONTROLLER.ChallengeLoginData.InitialLogin = true;
        PlayerPrefs.SetInt("LoginDone", 1);
        PlayerPrefs.SetString("LoginMode", CONTROLLER.ChallengeLoginData.LoginMode);
        PlayerPrefs.SetString("UserName", CONTROLLER.ChallengeLoginData.UserName);
        PlayerPrefs.SetString("ChallengeMyUid", CONTROLLER.ChallengeMyUid);
        PlayerPrefs.SetString("Email", CONTROLLER.ChallengeLoginData.Email);
        PlayerPrefs.SetString("PicPath", CONTROLLER.ChallengeMyPic);
    }

    /// <summary>
    /// Builds the ten-field settings string. It reads the stored one first so that two fields can
    /// be carried over unchanged while the Ground level is loaded.
    /// </summary>
    public static void SetSettingsList()
    {
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        string settingsString = String.Empty;
        string settingsPlayerPrefsLoad = null;
        string[] settingsLoad = null;
        // When the key is absent, settingsLoad stays null, and both conditional fields below fall
        // back to the current CONTROLLER values.
        if (PlayerPrefs.HasKey("Settings"))
        {
            settingsPlayerPrefsLoad = PlayerPrefs.GetString("Settings");
            settingsLoad = settingsPlayerPrefsLoad.Split('|');
        }
        settingsString += (CONTROLLER.BGMusicVal + "|");
        settingsString += (CONTROLLER.CommentaryVal + "|");
        // While the loaded level is "Ground", index 2 (confidence) keeps its saved value. For
        // example, if the saved string starts "1|1|0|" and ConfidenceVal is now 1, "0" is written
        // again. The Length check covers a stored string too short to have that index.
        if (((Application.loadedLevelName == "Ground") && (settingsLoad != null) && (settingsLoad.Length > 2)))
        {
            settingsString += (settingsLoad[2] + "|");
        }
        else
        {
            settingsString += (CONTROLLER.ConfidenceVal + "|");
        }
        settingsString += (CONTROLLER.FacebookVal + "|");
        // Index 4 (difficulty) follows the same rule: in Ground it keeps the saved text, and
        // otherwise it takes CONTROLLER.difficultyMode.
        if (((Application.loadedLevelName == "Ground") && (settingsLoad != null) && (settingsLoad.Length > 4)))
        {
            settingsString += (settingsLoad[4] + "|");
        }
        else
        {
            settingsString += (CONTROLLER.difficultyMode + "|");
        }
        settingsString += (CONTROLLER.canShowReplay + "|");
        settingsString += (CONTROLLER.BallSimulationToggle + "|");
        settingsString += (CONTROLLER.tutorialToggle + "|");
        settingsString += (CONTROLLER.wagonWheelToggle + "|");
        // The tenth field has no trailing separator.
        settingsString += CONTROLLER.infographicToggle;

        // isConfidenceLevel follows the in-memory ConfidenceVal, not the field just written. In
        // Ground the two can differ when index 2 was carried over.
        if (CONTROLLER.ConfidenceVal == 1)
        {
            CONTROLLER.isConfidenceLevel = true;
        }
        else
        {
            CONTROLLER.isConfidenceLevel = false;
        }
        PlayerPrefs.SetString("Settings", settingsString);
    }

    /// <summary>
    /// Stores update information under a key made from the store name plus "-free" or "-paid". For
    /// example, STORE "android" with a paid build uses the key "android-paid", and that same text
    /// also goes in the store element.
    /// </summary>
    public static void SetVersionUpdate()
    {
        string free;
        if (CONTROLLER.isFreeVersion)
        {
            free = "-free";
        }
        else
        {
            free = "-paid";
        }
        string store = (CONTROLLER.STORE + free);
        string versionString = String.Empty;
        // Values are concatenated verbatim between the tags, with no escaping.
        versionString += "<wcc>";
        versionString += "<store>";
        versionString += store;
        versionString += "</store>";
        versionString += "<version>";
        versionString += CONTROLLER.updatedVersion;
        versionString += "</version>";
        versionString += "<description>";
        versionString += CONTROLLER.updateDescription;
        versionString += "</description>";
        versionString += "<link>";
        versionString += CONTROLLER.updateAppLink;
        versionString += "</link>";
        versionString += "</wcc>";

        PlayerPrefs.SetString(store, versionString);
    }

    /// <summary>
    /// Serializes the whole CONTROLLER.TeamList into XML-like text. Each team becomes one element
    /// holding one match child per MatchList entry and one self-closing player element per
    /// PlayerList entry.
    /// </summary>
    public static void SetTeamList()
    {
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        string teamString = String.Empty;
        teamString += "<cricket>";
        teamString += "<schedule>";
        teamString += "<League>";
        // TeamList, and each team's MatchList and PlayerList, must be non-null, otherwise the
        // loops throw NullReferenceException.
        for (int i = 0; i < CONTROLLER.TeamList.Length; i++)
        {
            // Attribute values are inserted without escaping, so a name containing a double quote
            // would end its attribute early.
            teamString += (((((((("<team name=\"" + CONTROLLER.TeamList[i].teamName) + "\" group=\"") + CONTROLLER.TeamList[i].teamGroup) + "\" abbrevation=\"") + CONTROLLER.TeamList[i].abbrevation) + "\" ranking=\"") + CONTROLLER.TeamList[i].rank) + "\">");

            for (int j = 0; j < CONTROLLER.TeamList[i].MatchList.Length; j++)
            {
                // Each match records only the teamID of the fixture entry.
                teamString += (("<match>" + CONTROLLER.TeamList[i].MatchList[j].teamID) + "</match>");
            }

            teamString += "<PlayerDetails>";

            for (int k = 0; k < CONTROLLER.TeamList[i].PlayerList.Length; k++)
            {
                teamString += "<player";

                teamString += ((" name=\"" + CONTROLLER.TeamList[i].PlayerList[k].PlayerName) + "\"");
                teamString += ((" matches=\"" + CONTROLLER.TeamList[i].PlayerList[k].PlayedMatches) + "\"");
                teamString += ((" innings=\"" + CONTROLLER.TeamList[i].PlayerList[k].PlayedInnings) + "\"");
                teamString += ((" age=\"" + CONTROLLER.TeamList[i].PlayerList[k].PlayerAge) + "\"");
                // Every player needs a non-null BatsmanList and BowlerList, because both are
                // dereferenced for each player.
                teamString += ((" battingHand=\"" + CONTROLLER.TeamList[i].PlayerList[k].BatsmanList.BattingHand) + "\"");
                teamString += ((" battingStyle=\"" + CONTROLLER.TeamList[i].PlayerList[k].BatsmanList.Style) + "\"");
                teamString += ((" runs=\"" + CONTROLLER.TeamList[i].PlayerList[k].BatsmanList.Runs) + "\"");
                teamString += ((" battingAverage=\"" + CONTROLLER.TeamList[i].PlayerList[k].BatsmanList.Average) + "\"");
                teamString += ((" hundreds=\"" + CONTROLLER.TeamList[i].PlayerList[k].BatsmanList.Hundreds) + "\"");
                teamString += ((" fifties=\"" + CONTROLLER.TeamList[i].PlayerList[k].BatsmanList.Fifties) + "\"");
                teamString += ((" strikeRate=\"" + CONTROLLER.TeamList[i].PlayerList[k].BatsmanList.SRate) + "\"");
                teamString += ((" battingBest=\"" + CONTROLLER.TeamList[i].PlayerList[k].BatsmanList.Best) + "\"");
                teamString += ((" bowlingHand=\"" + CONTROLLER.TeamList[i].PlayerList[k].BowlerList.BowlingHand) + "\"");
                teamString += ((" bowlingStyle=\"" + CONTROLLER.TeamList[i].PlayerList[k].BowlerList.Style) + "\"");
                teamString += ((" wickets=\"" + CONTROLLER.TeamList[i].PlayerList[k].BowlerList.Wickets) + "\"");
                teamString += ((" bowlingAverage=\"" + CONTROLLER.TeamList[i].PlayerList[k].BowlerList.Average) + "\"");
                teamString += ((" econ=\"" + CONTROLLER.TeamList[i].PlayerList[k].BowlerList.Economy) + "\"");
                teamString += ((" bowlingBest=\"" + CONTROLLER.TeamList[i].PlayerList[k].BowlerList.Best) + "\"");
                teamString += ((" bowlingType=\"" + CONTROLLER.TeamList[i].PlayerList[k].BowlerList.bowlingRank) + "\"");
                teamString += ((" bowlingOrder=\"" + CONTROLLER.TeamList[i].PlayerList[k].BowlerList.bowlingOrder) + "\"");

                // The isKeeper and isCaptain attributes are written only for the matching index,
                // and other players simply omit them. If KeeperIndex equals CaptainIndex, the same
                // element carries both attributes.
                if (CONTROLLER.TeamList[i].KeeperIndex == k)
                {
                    teamString += ((" isKeeper=\"" + 1) + "\"");
                }

                if (CONTROLLER.TeamList[i].CaptainIndex == k)
                {
                    teamString += ((" isCaptain=\"" + 1) + "\"");
                }

                teamString += "/>";
            }

            teamString += "</PlayerDetails>";
            teamString += "</team>";
        }

        teamString += "</League>";
        teamString += "</schedule>";
        teamString += "</cricket>";
        // The key depends on the game mode. For any mode other than WCC, WPL or FCL, the string is
        // built and then discarded.
        if (CONTROLLER.gameMode == "WCC")
        {
            PlayerPrefs.SetString("teamlist", teamString);
        }
        else
        {
            if (CONTROLLER.gameMode == "WPL")
            {
                PlayerPrefs.SetString("WPLteamlist", teamString);
            }
            else
            {
                if (CONTROLLER.gameMode == "FCL")
                {
                    PlayerPrefs.SetString("FCLteamlist", teamString);
                }
            }
        }
    }

    /// <summary>
    /// Stores three indexes as "myTeam|opponent|overs", for example "2|5|1", under a mode-specific
    /// key.
    /// </summary>
    public static void SetQuickPlayList()
    {
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        string quickplayString = String.Empty;
        quickplayString += (CONTROLLER.myTeamIndex + "|");
        quickplayString += (CONTROLLER.opponentTeamIndex + "|");
        quickplayString += CONTROLLER.oversSelectedIndex;
        if (CONTROLLER.gameMode == "WCC")
        {
            PlayerPrefs.SetString("QuickPlayTeams", quickplayString);
        }
        else
        {
            if (CONTROLLER.gameMode == "WPL")
            {
                PlayerPrefs.SetString("WPLQuickPlayTeams", quickplayString);
            }
            else
            {
                if (CONTROLLER.gameMode == "FCL")
                {
                    PlayerPrefs.SetString("FCLQuickPlayTeams", quickplayString);
                }
            }
        }
    }

    /// <summary>
    /// Every entry, including the last, is followed by '|'. Three entries therefore give "a|b|c|",
    /// which splits into four parts, and an empty array stores an empty string.
    /// </summary>
    public static void SetWPLTeams()
    {
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        string wplString = String.Empty;

        for (int i = 0; i < CONTROLLER.WPLTeamList.Length; i++)
        {
            wplString += (CONTROLLER.WPLTeamList[i] + "|");
        }

        // Only WPL and FCL are handled, so in WCC mode nothing is stored.
        if (CONTROLLER.gameMode == "WPL")
        {
            PlayerPrefs.SetString("WPLTeams", wplString);
        }
        else
        {
            if (CONTROLLER.gameMode == "FCL")
            {
                PlayerPrefs.SetString("FCLTeams", wplString);
            }
        }
    }

    /// <summary>
    /// Stores the team index and the overs index, each with a trailing '|', for example "2|1|".
    /// </summary>
    public static void SetTournamentList()
    {
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        string tournamentListString = String.Empty;
        tournamentListString += (CONTROLLER.myTeamIndex + "|");
        tournamentListString += (CONTROLLER.oversSelectedIndex + "|");
        if (CONTROLLER.gameMode == "WCC")
        {
            PlayerPrefs.SetString("TournamentPlay", tournamentListString);
        }
        else
        {
            if (CONTROLLER.gameMode == "WPL")
            {
                PlayerPrefs.SetString("WPLTournamentPlay", tournamentListString);
            }
            else
            {
                if (CONTROLLER.gameMode == "FCL")
                {
                    PlayerPrefs.SetString("FCLTournamentPlay", tournamentListString);
                }
            }
        }
    }

    /// <summary>
    /// The caller's string is stored unchanged. Only the key is chosen here, from the game mode.
    /// </summary>
    public static void SetTournamentStage(string str)
    {
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        if (CONTROLLER.gameMode == "WCC")
        {
            PlayerPrefs.SetString("TournamentStageList", str);
        }
        else
        {
            if (CONTROLLER.gameMode == "WPL")
            {
                PlayerPrefs.SetString("WPLTournamentStageList", str);
            }
            else
            {
                if (CONTROLLER.gameMode == "FCL")
                {
                    PlayerPrefs.SetString("FCLTournamentStageList", str);
                }
            }
        }
    }

    /// <summary>
    /// Stores a caller-built points table, and only for WPL or FCL.
    /// </summary>
    public static void SetWPLPoints(string str)
    {
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        if (CONTROLLER.gameMode == "WPL")
        {
            PlayerPrefs.SetString("WPLPointsTable", str);
        }
        else
        {
            if (CONTROLLER.gameMode == "FCL")
            {
                PlayerPrefs.SetString("FCLPointsTable", str);
            }
        }
    }

    public static void SetTournamentSixes()
    {
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        // The WPL key carries no mode prefix, while the FCL key does. WCC writes nothing.
        if (CONTROLLER.gameMode == "WPL")
        {
            PlayerPrefs.SetInt("TournamentSixes", CONTROLLER.TournamentSixes);
        }
        else
        {
            if (CONTROLLER.gameMode == "FCL")
            {
                PlayerPrefs.SetInt("FCLTournamentSixes", CONTROLLER.TournamentSixes);
            }
        }
    }

    /// <summary>
    /// Stores the combined cap count. For example, 120 caps before the match plus 15 earned in the
    /// match stores 135.
    /// </summary>
    public static void SetUserCaps()
    {
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        PlayerPrefs.SetInt("caps", (UserStarCaps.beforeMatchCaps + UserStarCaps.inMatchCaps));
    }

    /// <summary>
    /// Stores the current power-up point total as an int.
    /// </summary>
    public static void SetPowerUpPoints()
    {
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        PlayerPrefs.SetInt("PowerUpPoints", CONTROLLER.PowerUpPoints);
    }

    /// <summary>
    /// Adds the per-type counts in BattingArray to the running totals and then stores the new
    /// totals. The array needs at least four elements or an IndexOutOfRangeException is thrown, and
    /// any extra elements are ignored.
    /// </summary>
    public static void SetBattingPowerUpList(int[] BattingArray)
    {
        // Returning here also skips the additions below, so for the "facebook" store the in-memory
        // totals do not change either.
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        string battingList = String.Empty;
        // The totals are changed in memory before saving, so calling again with the same array
        // adds the counts twice. For example, a total of 2 and a first element of 1 stores 3.
        PowerUpPoints.TotalAstroBalls = (PowerUpPoints.TotalAstroBalls + BattingArray[0]);
        PowerUpPoints.TotalZombielders = (PowerUpPoints.TotalZombielders + BattingArray[1]);
        PowerUpPoints.TotalBadCalls = (PowerUpPoints.TotalBadCalls + BattingArray[2]);
        PowerUpPoints.TotalVeteransCalls = (PowerUpPoints.TotalVeteransCalls + BattingArray[3]);
        battingList += (PowerUpPoints.TotalAstroBalls + "|");
        battingList += (PowerUpPoints.TotalZombielders + "|");
        battingList += (PowerUpPoints.TotalBadCalls + "|");
        battingList += PowerUpPoints.TotalVeteransCalls;
        PlayerPrefs.SetString("BattingPowerUps", battingList);
    }

    /// <summary>
    /// Works like the batting method but with five counts, so BowlingArray needs at least five
    /// elements.
    /// </summary>
    public static void SetBowlingPowerUpList(int[] BowlingArray)
    {
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        string bowlingList = String.Empty;
        // The in-memory totals are updated here, before the string is built, so the stored string
        // always matches the updated fields.
        PowerUpPoints.TotalSuperEleven = (PowerUpPoints.TotalSuperEleven + BowlingArray[0]);
        PowerUpPoints.TotalGooglyballs = (PowerUpPoints.TotalGooglyballs + BowlingArray[1]);
        PowerUpPoints.TotalPsychOuts = (PowerUpPoints.TotalPsychOuts + BowlingArray[2]);
        PowerUpPoints.TotalBallOPhobia = (PowerUpPoints.TotalBallOPhobia + BowlingArray[3]);
        PowerUpPoints.TotalFireballs = (PowerUpPoints.TotalFireballs + BowlingArray[4]);
        bowlingList += (PowerUpPoints.TotalSuperEleven + "|");
        bowlingList += (PowerUpPoints.TotalGooglyballs + "|");
        bowlingList += (PowerUpPoints.TotalPsychOuts + "|");
        bowlingList += (PowerUpPoints.TotalBallOPhobia + "|");
        bowlingList += PowerUpPoints.TotalFireballs;
        PlayerPrefs.SetString("BowlingPowerUps", bowlingList);
    }

    /// <summary>
    /// Stores five indexes as "myTeam|opponent|overs|challengeMode|difficulty" with no trailing
    /// separator.
    /// </summary>
    public static void SetNewChallengeDetails()
    {
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        string challengeDetails = String.Empty;
        challengeDetails += (CONTROLLER.myTeamIndex + "|");
        challengeDetails += (CONTROLLER.opponentTeamIndex + "|");
        challengeDetails += (CONTROLLER.oversSelectedIndex + "|");
        challengeDetails += (CONTROLLER.challengeModeIndex + "|");
        challengeDetails += CONTROLLER.difficultyIndex;
        PlayerPrefs.SetString("challengeDetails", challengeDetails);
    }

    /// <summary>
    /// Sets the review flag to "dontshow" both in memory and in storage, so the two stay in step.
    /// </summary>
    public static void setAskForReviewStatus()
    {
        if (CONTROLLER.STORE == "facebook")
        {
            return;
        }
        CONTROLLER.canShowReview = "dontshow";
        PlayerPrefs.SetString("askForReview", CONTROLLER.canShowReview);
    }
}
