/*
 * Draws a two-column IMGUI test screen for the ranking service. The left column is a
 * touch-scrollable list of inputs and buttons that start asynchronous HSPRanking calls, and the
 * right column shows the shared static textString. Each call gets a new nested callback object;
 * each callback overwrites textString with the result summary and, on success, appends the
 * returned fields. Score queries run against the static loadedRanking, so a "Load ranking" call
 * must succeed before a query button does more than show a reminder. The component starts
 * disabled, and leaving it re-enables the HSPExample component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RankingExample : MonoBehaviour
{
    /// <summary>
    /// Set only by CallbackLoadRanking on success, and static so the nested callback classes can
    /// reach it. It stays null until then, which is what the query buttons check.
    /// </summary>
    private static HSPRanking loadedRanking;

    private Vector2 scrollPosition = Vector2.zero;
    /// <summary>
    /// Form fields hold the text as typed and are converted only when their button is pressed.
    /// </summary>
    private string scoreForReport = "0";
    private string factorForReport = "0";
    private string factorForLoadRanking = "0";
    private string indexForQueryScore1 = "1";
    private string countForQueryScore1 = "10";
    /// <summary>
    /// Only exact "N" or "Y" starts a query; any other text, such as lower-case "y", makes the
    /// button do nothing.
    /// </summary>
    private string isPrev1 = "N";
    private string indexForQueryScore2 = "1";
    private string countForQueryScore2 = "10";
    private string isPrev2 = "N";

    /// <summary>
    /// Static so callback instances, which hold no reference to this component, can write results
    /// that the next OnGUI pass draws.
    /// </summary>
    private static string textString = string.Empty;

    void Awake()
    {
        // Starts hidden; another screen shows it by setting enabled, which is also what lets OnGUI
        // run.
        enabled = false;
    }

    void OnGUI()
    {
        // PresetGUI and RestoreGUI bracket every control drawn here, so new controls belong
        // between them.
        HSPGUI.PresetGUI();

        GUILayout.Space(10);

        GUILayout.BeginHorizontal();

        GUILayout.BeginVertical();

        // When the first finger is moving, its vertical frame delta is added to the scroll offset
        // before BeginScrollView uses it.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
            }
        }

        scrollPosition = GUILayout.BeginScrollView(scrollPosition,
            GUILayout.MinWidth(HSPGUI.MenuWidth));

        if (HSPGUI.Button("Back to main"))
        {
            // Hands control back by enabling the component on the object named HSPExample, then
            // turns this screen off.
            GameObject.Find("HSPExample").GetComponent<HSPExample>().enabled = true;

            enabled = false;
        }

        GUILayout.Space(10);

        if (HSPGUI.Button("Load ranking info"))
        {
            // The result arrives later in CallbackLoadRankings; nothing here waits for it.
            HSPRanking.LoadRankings(HSPCore.GetInstance().GetGameNo(), new CallbackLoadRankings());
        }

        HSPGUI.LabelAndTextField("Score", ref scoreForReport);
        HSPGUI.LabelAndTextField("Factor", ref factorForReport);

        // The button call comes first, so the button is drawn every frame even when a field is
        // empty; empty fields only stop the request. Only emptiness is checked, so text that is
        // not a number makes Convert throw.
        if (HSPGUI.Button("Report ranking score") && !string.IsNullOrEmpty(scoreForReport) &&
            !string.IsNullOrEmpty(factorForReport))
        {
            // The score is parsed as a double and the factor as an int. For example, "12.5" and
            // "3" send 12.5 with factor 3, and an empty string is passed as the third argument.
            HSPRanking.ReportRankingScore(Convert.ToDouble(scoreForReport), Convert.ToInt32(factorForReport),
                string.Empty, new CallbackReportRanking());
        }

        HSPGUI.LabelAndTextField("Factor", ref factorForLoadRanking);

        if (HSPGUI.Button("Load ranking") && !string.IsNullOrEmpty(factorForLoadRanking))
        {
            // On success the callback stores the ranking in loadedRanking, which the three query
            // buttons below depend on.
            HSPRanking.LoadRanking(HSPCore.GetInstance().GetGameNo(), Convert.ToInt32(factorForLoadRanking),
                new CallbackLoadRanking());
        }

        GUILayout.Space(10);

        HSPGUI.LabelAndTextField("Index", ref indexForQueryScore1);
        HSPGUI.LabelAndTextField("Count", ref countForQueryScore1);
        HSPGUI.LabelAndTextField("Is previous?(Y/N)", ref isPrev1);

        // Runs against the global scope over all time; the Y/N field picks the current or the
        // previous query, and both route to CallbackQueryScore.
        if (HSPGUI.Button("Query score with all"))
        {
            if (loadedRanking != null)
            {
                if (!string.IsNullOrEmpty(indexForQueryScore1) && !string.IsNullOrEmpty(countForQueryScore1))
                {
                    if (isPrev1 == "N")
                    {
                        loadedRanking.QueryScoresByScope(HSPRanking.HSPRankingScope.HSP_RANKING_SCOPE_GLOBAL,
                            HSPRanking.HSPRankingPeriod.HSP_RANKING_PERIOD_ALLTIME,
                            Convert.ToInt32(indexForQueryScore1),
                            Convert.ToInt32(countForQueryScore1), new CallbackQueryScore());
                    }
                    else if (isPrev1 == "Y")
                    {
                        loadedRanking.QueryPreviousScoresByScope(HSPRanking.HSPRankingScope.HSP_RANKING_SCOPE_GLOBAL,
                            HSPRanking.HSPRankingPeriod.HSP_RANKING_PERIOD_ALLTIME,
                            Convert.ToInt32(indexForQueryScore1),
                            Convert.ToInt32(countForQueryScore1), new CallbackQueryScore());
                    }
                }
            }
            else
            {
                // Shown in place of a query while no ranking has been loaded.
                textString = "LoadRanking must be called.";
            }
        }

        // These three fields share their variables with the around-member inputs below, so editing
        // either set changes both.
        HSPGUI.LabelAndTextField("Index", ref indexForQueryScore2);
        HSPGUI.LabelAndTextField("Count", ref countForQueryScore2);
        HSPGUI.LabelAndTextField("Is previous?(Y/N)", ref isPrev2);

        if (HSPGUI.Button("Query score with friend"))
        {
            if (loadedRanking != null)
            {
                if (!string.IsNullOrEmpty(indexForQueryScore2) && !string.IsNullOrEmpty(countForQueryScore2))
                {
                    if (isPrev2 == "N")
                    {
                        loadedRanking.QueryScoresByScope(HSPRanking.HSPRankingScope.HSP_RANKING_SCOPE_SOCIAL,
                            HSPRanking.HSPRankingPeriod.HSP_RANKING_PERIOD_ALLTIME,
                            Convert.ToInt32(indexForQueryScore2),
                            Convert.ToInt32(countForQueryScore2), new CallbackQueryScore());
                    }
                    else if (isPrev2 == "Y")
                    {
                        loadedRanking.QueryPreviousScoresByScope(HSPRanking.HSPRankingScope.HSP_RANKING_SCOPE_SOCIAL,
                            HSPRanking.HSPRankingPeriod.HSP_RANKING_PERIOD_ALLTIME,
                            Convert.ToInt32(indexForQueryScore2),
                            Convert.ToInt32(countForQueryScore2), new CallbackQueryScore());
                    }
                }
            }
            else
            {
                textString = "LoadRanking must be called.";
            }
        }

        // Second copies of the friend-query fields, bound to the same variables; the around-member
        // query reads those shared values.
        HSPGUI.LabelAndTextField("Index", ref indexForQueryScore2);
        HSPGUI.LabelAndTextField("Count", ref countForQueryScore2);
        HSPGUI.LabelAndTextField("Is previous?(Y/N)", ref isPrev2);

        if (HSPGUI.Button("Query score with around member"))
        {
            if (loadedRanking != null)
            {
                if (!string.IsNullOrEmpty(indexForQueryScore2) && !string.IsNullOrEmpty(countForQueryScore2))
                {
                    if (isPrev2 == "N")
                    {
                        // Uses the member number from HSPCore with the all-time period, and routes
                        // to CallbackQueryScoreAround, whose callback has no separate own-score
                        // argument.
                        loadedRanking.QueryScoresAroundMemberNo(HSPCore.GetInstance().GetMemberNo(),
                            HSPRanking.HSPRankingPeriod.HSP_RANKING_PERIOD_ALLTIME,
                            Convert.ToInt32(indexForQueryScore2), Convert.ToInt32(countForQueryScore2),
                            new CallbackQueryScoreAround());
                    }
                    else if (isPrev2 == "Y")
                    {
                        loadedRanking.QueryPreviousScoresAroundMemberNo(HSPCore.GetInstance().GetMemberNo(),
                            HSPRanking.HSPRankingPeriod.HSP_RANKING_PERIOD_ALLTIME,
                            Convert.ToInt32(indexForQueryScore2), Convert.ToInt32(countForQueryScore2),
                            new CallbackQueryScoreAround());
                    }
                }
            }
            else
            {
                textString = "LoadRanking must be called.";
            }
        }

        GUILayout.EndScrollView();

        GUILayout.EndVertical();

        GUILayout.BeginVertical();

        // The right column asks for half the screen width and the full height for the output text.
        Rect textAreaRect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);
        GUI.TextArea(textAreaRect, textString);

        GUILayout.EndVertical();

        GUILayout.EndHorizontal();

        HSPGUI.RestoreGUI();
    }

    /// <summary>
    /// Callback for LoadRankings: it lists every returned ranking in textString and disposes each
    /// one after reading it, so none of them is kept for later queries.
    /// </summary>
    public class CallbackLoadRankings : HSPRanking.HSPLoadRankingsCB
    {
        public void OnRankingsLoad(List<HSPRanking> rankings, int repFactor,
            HSPRanking.HSPRankingPeriod repPeriod, HSPResult result)
        {
            // The using block disposes the result when the callback ends, whether it succeeded or
            // not.
            using (result)
            {
                // Assigning rather than appending clears the previous output before the new result
                // is shown.
                textString = HSPExampleUtil.GetDisplayHSPResult(result);

                if (result.IsSuccess())
                {
                    textString += HSPExampleUtil.GetDisplayCallbackResult("Representing ranking factor", repFactor);
                    textString += HSPExampleUtil.GetDisplayCallbackResult("Representing ranking period", repPeriod);
                    textString += HSPExampleUtil.GetDisplayCallbackResult("Total count", rankings.Count);

                    foreach (var ranking in rankings)
                    {
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Factor", ranking.GetFactor());
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Name", ranking.GetName());
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Unit", ranking.GetUnit());
                        textString += HSPExampleUtil.GetDisplayCallbackResult("String", ranking.ToString());

                        textString += "\n";

                        // Disposed inside the loop once its fields are read; the list still refers
                        // to the disposed objects afterwards.
                        ranking.Dispose();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The report callback only shows the result status.
    /// </summary>
    public class CallbackReportRanking : HSPRanking.HSPReportRankingCB
    {
        public void OnRankingReport(HSPResult result)
        {
            using (result)
            {
                textString = HSPExampleUtil.GetDisplayHSPResult(result);
            }
        }
    }

    public class CallbackLoadRanking : HSPRanking.HSPLoadRankingCB
    {
        public void OnRankingLoad(HSPRanking ranking, HSPResult result)
        {
            using (result)
            {
                textString = HSPExampleUtil.GetDisplayHSPResult(result);

                if (result.IsSuccess())
                {
                    // Kept rather than disposed, because the query buttons call methods on it.
                    loadedRanking = ranking;

                    textString += HSPExampleUtil.GetDisplayCallbackResult("Factor", ranking.GetFactor());
                    textString += HSPExampleUtil.GetDisplayCallbackResult("Name", ranking.GetName());
                    textString += HSPExampleUtil.GetDisplayCallbackResult("Unit", ranking.GetUnit());
                    textString += HSPExampleUtil.GetDisplayCallbackResult("String", ranking.ToString());
                }
            }
        }
    }

    /// <summary>
    /// Shared by both scope queries, current and previous, global and social.
    /// </summary>
    public class CallbackQueryScore : HSPRanking.HSPQueryScoresByScopeCB
    {
        public void OnScoresReceive(HSPScore myScore, List<HSPScore> scores, HSPResult result)
        {
            using (result)
            {
                textString = HSPExampleUtil.GetDisplayHSPResult(result);

                if (result.IsSuccess())
                {
                    textString += HSPExampleUtil.GetDisplayCallbackResult("My grade", myScore.GetGrade());
                    textString += HSPExampleUtil.GetDisplayCallbackResult("My score", myScore.GetScore());

                    foreach (var score in scores)
                    {
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Grade", score.GetGrade());
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Score", score.GetScore());
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Member No", score.GetMemberNo());

                        textString += "\n";

                        score.Dispose();
                    }
                }
            }

            // myScore is disposed after the using block ends.
            myScore.Dispose();
        }
    }

    /// <summary>
    /// The around-member callback receives only the score list, with no separate own score.
    /// </summary>
    public class CallbackQueryScoreAround : HSPRanking.HSPQueryScoresAroundMemberNoCB
    {
        public void OnScoresReceive(List<HSPScore> scores, HSPResult result)
        {
            using (result)
            {
                textString = HSPExampleUtil.GetDisplayHSPResult(result);

                if (result.IsSuccess())
                {
                    foreach (var score in scores)
                    {
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Grade", score.GetGrade());
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Score", score.GetScore());
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Member No", score.GetMemberNo());

                        textString += "\n";

                        score.Dispose();
                    }
                }
            }
        }
    }
}
