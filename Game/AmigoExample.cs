/*
 * An immediate-mode Unity test panel that turns typed member numbers, indexes, counts and grid
 * choices into HSPAmigo relation requests and queries, then shows the reported outcome beside the
 * menu. Each frame OnGUI redraws every input box; a button press parses that box's text fields
 * into longs and calls one HSPAmigo method with a new callback object. The nested callback classes
 * have no reference to the component, so they write into the static textString, which OnGUI draws
 * into the right-hand text area. The component disables itself on Awake, and its back button
 * switches control to the HSPExample component by flipping the two enabled flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GREE.Network.HSP;

/// <summary>
/// Keeps every text field and grid choice as a field because IMGUI redraws from scratch each frame
/// and only these fields carry typed values from one OnGUI call to the next.
/// </summary>
public class AmigoExample : MonoBehaviour {
    /// <summary>
    /// Grid index for the ADD or UPDATE choice, cast straight to HSPAmigo.SocialPointType when the
    /// set-social-point button is pressed.
    /// </summary>
    private int selectedSocialPointType = 0;
    /// <summary>
    /// Each query box has its own selection index, so choosing FROM_ME in the count box does not
    /// change the choice in the list box below it.
    /// </summary>
    private int selectedProposedType = 0;
    private int selectedProposedType2 = 0;
    /// <summary>
    /// Index into the three-entry FollowingType grid used by the following-count box;
    /// selectedFollowingType2 serves the following-list box the same way.
    /// </summary>
    private int selectedFollowingType = 0;
    private int selectedFollowingType2 = 0;
    
    /// <summary>
    /// Scroll offset of the left menu column; it is written both by the touch-drag code and by
    /// GUILayout.BeginScrollView, which returns the offset after user scrolling.
    /// </summary>
    private Vector2 scrollPosition = Vector2.zero;
    
    /// <summary>
    /// Raw text of the three member-number fields for proposing mates; each is parsed only when its
    /// button is pressed, and an empty field is skipped rather than sent.
    /// </summary>
    private string proposeMemberNo1 = string.Empty;
    private string proposeMemberNo2 = string.Empty;
    private string proposeMemberNo3 = string.Empty;
    
    /// <summary>
    /// The two-field pairs from here down work like the propose fields, one pair per relation
    /// action button.
    /// </summary>
    private string acceptMemberNo1 = string.Empty;
    private string acceptMemberNo2 = string.Empty;
    
    private string rejectMemberNo1 = string.Empty;
    private string rejectMemberNo2 = string.Empty;
    
    private string dismissMemberNo1 = string.Empty;
    private string dismissMemberNo2 = string.Empty;
    
    private string deleteProposalMemberNo1 = string.Empty;
    private string deleteProposalMemberNo2 = string.Empty;

    private string blockMemberNo1 = string.Empty;
    private string blockMemberNo2 = string.Empty;
    
    private string relationMemberNo1 = string.Empty;
    private string relationMemberNo2 = string.Empty;
    
    private string setSocialMemberNo = string.Empty;
    private string setSocialPoint = string.Empty;
    
    private string socialMemberNo = string.Empty;
    
    private string setExtraMemberNo = string.Empty;
    private string setExtraData = string.Empty;
    
    private string extraMemberNo = string.Empty;
    
    private string relationAllMemberNo1 = string.Empty;
    private string relationAllMemberNo2 = string.Empty;

    private string setFollowMemberNo1 = string.Empty;
    private string setFollowMemberNo2 = string.Empty;
    
    private string dismissFollowMemberNo1 = string.Empty;
    private string dismissFollowMemberNo2 = string.Empty;

    private string blockProposalMemberNo1 = string.Empty;
    private string blockProposalMemberNo2 = string.Empty;

    private string cancelBlockMemberNo1 = string.Empty;
    private string cancelBlockMemberNo2 = string.Empty;

    private string autoAddMemberNo1 = string.Empty;
    private string autoAddMemberNo2 = string.Empty;

    /// <summary>
    /// Paging inputs for the list queries; an empty index becomes 0 and an empty count becomes 1
    /// when the request is built.
    /// </summary>
    private string queryProposedMateIndex = string.Empty;
    private string queryProposedMateCount = string.Empty;
    private string queryAmigoMateIndex = string.Empty;
    private string queryAmigoMateCount = string.Empty;
    private string queryAmigoBlockingMateIndex = string.Empty;
    private string queryAmigoBlockingMateCount = string.Empty;

    private string queryFollowingListIndex = string.Empty; 
    private string queryFollowingListCount = string.Empty;
    
    /// <summary>
    /// Static so the nested callback classes, which hold no reference to this component, can
    /// publish their output; OnGUI reads it every frame, so a new callback result shows on the next
    /// repaint.
    /// </summary>
    private static string textString = string.Empty;
    
    /// <summary>
    /// OnGUI is not called on a disabled MonoBehaviour, so the panel stays hidden until the
    /// component is enabled again.
    /// </summary>
    void Awake() {
        this.enabled = false;
    }
    
    /// <summary>
    /// Builds the whole panel each frame as two side-by-side columns: a scrolling menu of action
    /// boxes on the left and the result text area on the right. Every Begin call is matched by an
    /// End call in the same frame, so any box added later must keep that pairing.
    /// </summary>
    void OnGUI() {
        // Paired with HSPGUI.RestoreGUI at the end of this method, so the panel's GUI settings
        // apply only while it draws.
        HSPGUI.PresetGUI();
        GUILayout.Space(10);
        GUILayout.BeginHorizontal();
            GUILayout.BeginVertical();
                // iPhone bug hot fix
                if (Input.touchCount > 0) {
                    // Adds the vertical drag of the first touch to the scroll offset before the
                    // scroll view reads it, so a finger drag on a touch screen moves the menu even
                    // if the scroll view does not react to the touch itself.
                    if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                        scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
                    }
                }      
        // The minimum width keeps the menu column from shrinking below HSPGUI.MenuWidth while the
        // text area takes half the screen.
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));
                if(HSPGUI.Button("Back to main")) {
                    // Hands the screen back by enabling the HSPExample component on the object of
                    // that name and disabling this one, so only one menu runs OnGUI at a time.
                    GameObject.Find("HSPExample").GetComponent<HSPExample>().enabled = true;
                    this.enabled = false;
                }
                GUILayout.Space(10);
                
                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No[1]", ref proposeMemberNo1);
                    HSPGUI.LabelAndTextField("Member No[2]", ref proposeMemberNo2);
                    HSPGUI.LabelAndTextField("Member No[3]", ref proposeMemberNo3);
                    // The request is built only on the frame the button reports a click; typing in
                    // the fields alone sends nothing.
                    if(HSPGUI.Button("Propose mates")) {
                        // Collects only the filled-in fields in field order; for example, entries
                        // "12", "" and "34" give the list [12, 34].
                        List<long> memberNoList = new List<long>();
                        // Convert.ToInt64 throws on text that is not a whole number or that falls
                        // outside the long range, and in that case no request is made for this
                        // click.
                        if(!string.IsNullOrEmpty(proposeMemberNo1)) {
                            memberNoList.Add(Convert.ToInt64(proposeMemberNo1));
                        }
                        if(!string.IsNullOrEmpty(proposeMemberNo2)) {
                            memberNoList.Add(Convert.ToInt64(proposeMemberNo2));
                        }
                        if(!string.IsNullOrEmpty(proposeMemberNo3)) {
                            memberNoList.Add(Convert.ToInt64(proposeMemberNo3));
                        }
                        // When all fields are empty the list stays empty and no request is sent.
                        if(memberNoList.Count > 0) {
                            // The result of each member's relation change comes back through
                            // CallbackAmigoRelationResult, which rewrites the text area.
                            HSPAmigo.ProposeMates(memberNoList, new CallbackAmigoRelationResult());
                        }
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No[1]", ref acceptMemberNo1);
                    HSPGUI.LabelAndTextField("Member No[2]", ref acceptMemberNo2);
                    if(HSPGUI.Button("Accept mates")) {
                        List<long> memberNoList = new List<long>();
                        if(!string.IsNullOrEmpty(acceptMemberNo1)) {
                            memberNoList.Add(Convert.ToInt64(acceptMemberNo1));
                        }
                        if(!string.IsNullOrEmpty(acceptMemberNo2)) {
                            memberNoList.Add(Convert.ToInt64(acceptMemberNo2));
                        }
                        if(memberNoList.Count > 0) {
                            // Accepting, rejecting, dismissing, deleting proposals and blocking
                            // all follow the propose pattern with two fields, differing only in
                            // the HSPAmigo method called.
                            HSPAmigo.AcceptMates(memberNoList, new CallbackAmigoRelationResult());
                        }
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No[1]", ref rejectMemberNo1);
                    HSPGUI.LabelAndTextField("Member No[2]", ref rejectMemberNo2);
                    if(HSPGUI.Button("Reject mates")) {
                        List<long> memberNoList = new List<long>();
                        if(!string.IsNullOrEmpty(rejectMemberNo1)) {
                            memberNoList.Add(Convert.ToInt64(rejectMemberNo1));
                        }
                        if(!string.IsNullOrEmpty(rejectMemberNo2)) {
                            memberNoList.Add(Convert.ToInt64(rejectMemberNo2));
                        }
                        if(memberNoList.Count > 0) {
                            HSPAmigo.RejectMates(memberNoList, new CallbackAmigoRelationResult());
                        }
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No[1]", ref dismissMemberNo1);
                    HSPGUI.LabelAndTextField("Member No[2]", ref dismissMemberNo2);
                    if(HSPGUI.Button("Dismiss mates")) {
                        List<long> memberNoList = new List<long>();
                        if(!string.IsNullOrEmpty(dismissMemberNo1)) {
                            memberNoList.Add(Convert.ToInt64(dismissMemberNo1));
                        }
                        if(!string.IsNullOrEmpty(dismissMemberNo2)) {
                            memberNoList.Add(Convert.ToInt64(dismissMemberNo2));
                        }
                        if(memberNoList.Count > 0) {
                            HSPAmigo.DismissMates(memberNoList, new CallbackAmigoRelationResult());
                        }
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No[1]", ref deleteProposalMemberNo1);
                    HSPGUI.LabelAndTextField("Member No[2]", ref deleteProposalMemberNo2);
                    if(HSPGUI.Button("Delete mates proposal")) {
                        List<long> memberNoList = new List<long>();
                        if(!string.IsNullOrEmpty(deleteProposalMemberNo1)) {
                            memberNoList.Add(Convert.ToInt64(deleteProposalMemberNo1));
                        }
                        if(!string.IsNullOrEmpty(deleteProposalMemberNo2)) {
                            memberNoList.Add(Convert.ToInt64(deleteProposalMemberNo2));
                        }
                        if(memberNoList.Count > 0) {
                            HSPAmigo.DeleteMatesProposal(memberNoList, new CallbackAmigoRelationResult());
                        }
                    }
                GUILayout.EndVertical();

                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No[1]", ref blockMemberNo1);
                    HSPGUI.LabelAndTextField("Member No[2]", ref blockMemberNo2);
                    if (HSPGUI.Button("Block mates")) {
                        List<long> memberNoList = new List<long>();
                        if (!string.IsNullOrEmpty(blockMemberNo1)) {
                            memberNoList.Add(Convert.ToInt64(blockMemberNo1));
                        }
                        if (!string.IsNullOrEmpty(blockMemberNo2)) {
                            memberNoList.Add(Convert.ToInt64(blockMemberNo2));
                        }
                        if (memberNoList.Count > 0) {
                            HSPAmigo.BlockMates(memberNoList, new CallbackAmigoRelationResult());
                        }
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    // Grid labels are written out by hand here, so their order must match the
                    // positions of HSPAmigo.ProposedType for the cast below to pick the intended
                    // value.
                    string[] proposedStrings = new string[]{"FROM_ME", "TO_ME"};
                    GUILayout.BeginHorizontal();
                        HSPGUI.Label("PROPOSED : ");
                        // The button font size is shared through GUI.skin, so it is raised only
                        // around the grid and set back right after; without the reset every later
                        // button would use the grid's font size.
                        GUI.skin.button.fontSize = HSPGUI.SelectionGridBoxFontSize;
                        // SelectionGrid returns the clicked cell index, or the passed-in index
                        // when nothing is clicked, which is why the field is both passed in and
                        // assigned.
                        selectedProposedType = GUILayout.SelectionGrid(selectedProposedType, proposedStrings, proposedStrings.Length, GUILayout.MaxWidth(Screen.width/2));
                        GUI.skin.button.fontSize = HSPGUI.ButtonFontSize;
                    GUILayout.EndHorizontal();
                    if(HSPGUI.Button("Query ProposedMatesCount")) {
                        // Casting the grid index to the enum relies on the enum's underlying
                        // values matching the grid positions 0 and 1.
                        HSPAmigo.ProposedType type = (HSPAmigo.ProposedType)selectedProposedType;
                        HSPAmigo.QueryProposedMatesCount(type, new CallbackAmigoMatesCount());
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    string[] proposedStrings2 = new string[]{"FROM_ME", "TO_ME"};
                    GUILayout.BeginHorizontal();
                        HSPGUI.Label("PROPOSED : ");
                        GUI.skin.button.fontSize = HSPGUI.SelectionGridBoxFontSize;
                        selectedProposedType2 = GUILayout.SelectionGrid(selectedProposedType2, proposedStrings2, proposedStrings2.Length, GUILayout.MaxWidth(Screen.width/2));
                        GUI.skin.button.fontSize = HSPGUI.ButtonFontSize;
                    GUILayout.EndHorizontal();
                    HSPGUI.LabelAndTextField("index", ref queryProposedMateIndex);
                    HSPGUI.LabelAndTextField("count", ref queryProposedMateCount);
                    if(HSPGUI.Button("Query ProposedMates")) {
                        HSPAmigo.ProposedType type = (HSPAmigo.ProposedType)selectedProposedType2;
                        // Defaults of index 0 and count 1 mean that empty fields request the
                        // single first entry of the list.
                        long index = 0;
                        if (!string.IsNullOrEmpty(queryProposedMateIndex))
                        {
                            index = Convert.ToInt64(queryProposedMateIndex);
                        }
                        long count = 1;
                        if (!string.IsNullOrEmpty(queryProposedMateCount))
                        {
                            count = Convert.ToInt64(queryProposedMateCount);
                        }
                        // The member numbers found are listed by CallbackAmigoMates, which prints
                        // how many came back and then each number.
                        HSPAmigo.QueryProposedMates(type, index, count, new CallbackAmigoMates());
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    // The counts of mates, blocking members and the mates limit all report through
                    // CallbackAmigoMatesCount, which shows a single count value.
                    if(HSPGUI.Button("Query AmigoMatesCount")) {
                        HSPAmigo.QueryAmigoMatesCount(new CallbackAmigoMatesCount());
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("index", ref queryAmigoMateIndex);
                    HSPGUI.LabelAndTextField("count", ref queryAmigoMateCount);
                    if(HSPGUI.Button("Query AmigoMates")) {
                        long index = 0;
                        if (!string.IsNullOrEmpty(queryAmigoMateIndex))
                        {
                            index = Convert.ToInt64(queryAmigoMateIndex);
                        }
                        long count = 1;
                        if (!string.IsNullOrEmpty(queryAmigoMateCount))
                        {
                            count = Convert.ToInt64(queryAmigoMateCount);
                        }
                        HSPAmigo.QueryAmigoMates(index, count, new CallbackAmigoMates());
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    if(HSPGUI.Button("Query \nAmigoBlockingMembersCount")) {
                        HSPAmigo.QueryAmigoBlockingMembersCount(new CallbackAmigoMatesCount());
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("index", ref queryAmigoBlockingMateIndex);
                    HSPGUI.LabelAndTextField("count", ref queryAmigoBlockingMateCount);
                    if(HSPGUI.Button("Query \nAmigoBlockingMembers")) {
                        long index = 0;
                        if (!string.IsNullOrEmpty(queryAmigoBlockingMateIndex))
                        {
                            index = Convert.ToInt64(queryAmigoBlockingMateIndex);
                        }
                        long count = 1;
                        if (!string.IsNullOrEmpty(queryAmigoBlockingMateCount))
                        {
                            count = Convert.ToInt64(queryAmigoBlockingMateCount);
                        }
                        HSPAmigo.QueryAmigoBlockingMembers(index, count, new CallbackAmigoMates());
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No[1]", ref relationMemberNo1);
                    HSPGUI.LabelAndTextField("Member No[2]", ref relationMemberNo2);
                    // Gathers up to two member numbers like the relation actions, but the answer
                    // is a full relation record per entry, printed by CallbackAmigoRelations.
                    if(HSPGUI.Button("Query Relations")) {
                        List<long> memberNoList = new List<long>();
                        if(!string.IsNullOrEmpty(relationMemberNo1)) {
                            memberNoList.Add(Convert.ToInt64(relationMemberNo1));
                        }
                        if(!string.IsNullOrEmpty(relationMemberNo2)) {
                            memberNoList.Add(Convert.ToInt64(relationMemberNo2));
                        }
                        if(memberNoList.Count > 0) {
                            HSPAmigo.QueryRelations(memberNoList, new CallbackAmigoRelations());
                        }
                    }
                GUILayout.EndVertical();

                GUILayout.BeginVertical("Box");
                    // The two labels are meant to line up with HSPAmigo.SocialPointType positions
                    // 0 and 1, as the cast below requires.
                    string[] socialPointTypeStrings = new string[] { "ADD", "UPDATE" };
                    GUILayout.BeginHorizontal();
                        HSPGUI.Label("PROPOSED : ");
                        GUI.skin.button.fontSize = HSPGUI.SelectionGridBoxFontSize;
                        selectedSocialPointType = GUILayout.SelectionGrid(selectedSocialPointType, socialPointTypeStrings, socialPointTypeStrings.Length, GUILayout.MaxWidth(Screen.width / 2));
                        GUI.skin.button.fontSize = HSPGUI.ButtonFontSize;
                    GUILayout.EndHorizontal();
                    HSPGUI.LabelAndTextField("Member No", ref setSocialMemberNo);
                    HSPGUI.LabelAndTextField("Social Point", ref setSocialPoint);
                    if (HSPGUI.Button("Request SetSocialPoint")) {
                        HSPAmigo.SocialPointType type = (HSPAmigo.SocialPointType)selectedSocialPointType;
                        // An empty member field sends member number 0, and an empty point field
                        // sends 0 points, so this button always issues a request.
                        long memberNo = 0;
                        if (!string.IsNullOrEmpty(setSocialMemberNo)) {
                            memberNo = Convert.ToInt64(setSocialMemberNo);
                        }
                        long socialPoint = 0;
                        if (!string.IsNullOrEmpty(setSocialPoint))
                        {
                            socialPoint = Convert.ToInt64(setSocialPoint);
                        }
                        // CallbackAmigo only reports success or failure; no value is returned for
                        // this request.
                        HSPAmigo.RequestSetSocialPoint(type, memberNo, socialPoint, new CallbackAmigo());
                    }
                GUILayout.EndVertical();

                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No", ref socialMemberNo);
                    if (HSPGUI.Button("Query SocialPoint")) {
                        long memberNo = 0;
                        if (!string.IsNullOrEmpty(socialMemberNo)) {
                            memberNo = Convert.ToInt64(socialMemberNo);
                        }
                        // As with the other single-member queries, an empty field queries member
                        // number 0.
                        HSPAmigo.QuerySocialPoint(memberNo, new CallbackAmigoQuerySocialPoint());
                    }
                GUILayout.EndVertical();

                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No", ref setExtraMemberNo);
                    HSPGUI.LabelAndTextField("Extra Data", ref setExtraData);
                    if (HSPGUI.Button("Request SetExtraData")) {
                        long memberNo = 0;
                        if (!string.IsNullOrEmpty(setExtraMemberNo)) {
                            memberNo = Convert.ToInt64(setExtraMemberNo);
                        }
                        // The extra data text is sent exactly as typed, including an empty string
                        // when the field is left blank.
                        HSPAmigo.RequestSetExtraData(memberNo, setExtraData, new CallbackAmigo());
                    }
                GUILayout.EndVertical();

                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No", ref extraMemberNo);
                    if (HSPGUI.Button("Query ExtraData")) {
                        long memberNo = 0;
                        if (!string.IsNullOrEmpty(extraMemberNo)) {
                            memberNo = Convert.ToInt64(extraMemberNo);
                        }
                        HSPAmigo.QueryExtraData(memberNo, new CallbackAmigoQueryExtraData());
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No[1]", ref relationAllMemberNo1);
                    HSPGUI.LabelAndTextField("Member No[2]", ref relationAllMemberNo2);
                    if(HSPGUI.Button("Query RelationsAll")) {
                        List<long> memberNoList = new List<long>();
                        if(!string.IsNullOrEmpty(relationAllMemberNo1)) {
                            memberNoList.Add(Convert.ToInt64(relationAllMemberNo1));
                        }
                        if(!string.IsNullOrEmpty(relationAllMemberNo2)) {
                            memberNoList.Add(Convert.ToInt64(relationAllMemberNo2));
                        }
                        if(memberNoList.Count > 0) {
                            // Uses the same two-field input and the same CallbackAmigoRelations
                            // display as the relations query above, calling QueryRelationsAll
                            // instead.
                            HSPAmigo.QueryRelationsAll(memberNoList, new CallbackAmigoRelations());
                        }
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No[1]", ref setFollowMemberNo1);
                    HSPGUI.LabelAndTextField("Member No[2]", ref setFollowMemberNo2);
                    if(HSPGUI.Button("Request SetFollowers")) {
                        List<long> memberNoList = new List<long>();
                        if(!string.IsNullOrEmpty(setFollowMemberNo1)) {
                            memberNoList.Add(Convert.ToInt64(setFollowMemberNo1));
                        }
                        if(!string.IsNullOrEmpty(setFollowMemberNo2)) {
                            memberNoList.Add(Convert.ToInt64(setFollowMemberNo2));
                        }
                        if(memberNoList.Count > 0) {
                            // Setting and dismissing followers use the two-field member list and
                            // report per-member results through CallbackAmigoRelationResult.
                            HSPAmigo.RequestSetFollowers(memberNoList, new CallbackAmigoRelationResult());
                        }
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No[1]", ref dismissFollowMemberNo1);
                    HSPGUI.LabelAndTextField("Member No[2]", ref dismissFollowMemberNo2);
                    if(HSPGUI.Button("Dismiss Followers")) {
                        List<long> memberNoList = new List<long>();
                        if(!string.IsNullOrEmpty(dismissFollowMemberNo1)) {
                            memberNoList.Add(Convert.ToInt64(dismissFollowMemberNo1));
                        }
                        if(!string.IsNullOrEmpty(dismissFollowMemberNo2)) {
                            memberNoList.Add(Convert.ToInt64(dismissFollowMemberNo2));
                        }
                        if(memberNoList.Count > 0) {
                            HSPAmigo.DismissFollowers(memberNoList, new CallbackAmigoRelationResult());
                        }
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    // Labels come from the enum names themselves, so the grid text always matches
                    // the FollowingType members listed here.
                    string[] followStrings = new string[] {
                        HSPAmigo.FollowingType.FROM_ME.ToString(),
                        HSPAmigo.FollowingType.TO_ME.ToString(),
                        HSPAmigo.FollowingType.USER.ToString()
                    };
                    GUI.skin.button.fontSize = HSPGUI.SelectionGridBoxFontSize;
                    // An xCount of 2 lays the three choices out as two cells on the first row and
                    // one on the second.
                    selectedFollowingType = GUILayout.SelectionGrid(selectedFollowingType, followStrings, 2, GUILayout.MaxWidth(Screen.width/2));
                    GUI.skin.button.fontSize = HSPGUI.ButtonFontSize;
                    if(HSPGUI.Button("Query FollowingCount")) {
                        // The cast assumes FROM_ME, TO_ME and USER have underlying values 0, 1 and
                        // 2, matching their grid positions.
                        HSPAmigo.FollowingType type = (HSPAmigo.FollowingType)selectedFollowingType;
                        HSPAmigo.QueryFollowingCount(type, new CallbackAmigoMatesCount());
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    string[] followStrings2 = new string[] {
                        HSPAmigo.FollowingType.FROM_ME.ToString(),
                        HSPAmigo.FollowingType.TO_ME.ToString(),
                        HSPAmigo.FollowingType.USER.ToString()
                    };
                    GUI.skin.button.fontSize = HSPGUI.SelectionGridBoxFontSize;
                    selectedFollowingType2 = GUILayout.SelectionGrid(selectedFollowingType2, followStrings2, 2, GUILayout.MaxWidth(Screen.width/2));
                    GUI.skin.button.fontSize = HSPGUI.ButtonFontSize;
                    HSPGUI.LabelAndTextField("index", ref queryFollowingListIndex);
                    HSPGUI.LabelAndTextField("count", ref queryFollowingListCount);
                    if(HSPGUI.Button("Query FollowingList")) {
                        // Same paging defaults as the other list queries: index 0 and count 1 when
                        // the fields are empty.
                        HSPAmigo.FollowingType type = (HSPAmigo.FollowingType)selectedFollowingType2;
                        long index = 0;
                        if (!string.IsNullOrEmpty(queryFollowingListIndex)) {
                            index = Convert.ToInt64(queryFollowingListIndex);
                        }
                        long count = 1;
                        if (!string.IsNullOrEmpty(queryFollowingListCount)) {
                            count = Convert.ToInt64(queryFollowingListCount);
                        }
                        HSPAmigo.QueryFollowingList(type, index, count, new CallbackAmigoMates());
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    if(HSPGUI.Button("Query MatesLimitCount")) {
                        HSPAmigo.QueryMatesLimitCount(new CallbackAmigoMatesCount());
                    }
                GUILayout.EndVertical();

                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No[1]", ref blockProposalMemberNo1);
                    HSPGUI.LabelAndTextField("Member No[2]", ref blockProposalMemberNo2);
                    if (HSPGUI.Button("Block ProposalMates")) {
                        List<long> memberNoList = new List<long>();
                        if (!string.IsNullOrEmpty(blockProposalMemberNo1)) {
                            memberNoList.Add(Convert.ToInt64(blockProposalMemberNo1));
                        }
                        if (!string.IsNullOrEmpty(blockProposalMemberNo2)) {
                            memberNoList.Add(Convert.ToInt64(blockProposalMemberNo2));
                        }
                        if (memberNoList.Count > 0) {
                            // Blocking proposals and cancelling blocks use the same two-field
                            // member list and per-member result display as the relation actions
                            // above.
                            HSPAmigo.BlockProposalMates(memberNoList, new CallbackAmigoRelationResult());
                        }
                    }
                GUILayout.EndVertical();
                
                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No[1]", ref cancelBlockMemberNo1);
                    HSPGUI.LabelAndTextField("Member No[2]", ref cancelBlockMemberNo2);
                    if(HSPGUI.Button("Cancel BlockMates")) {
                        List<long> memberNoList = new List<long>();
                        if(!string.IsNullOrEmpty(cancelBlockMemberNo1)) {
                            memberNoList.Add(Convert.ToInt64(cancelBlockMemberNo1));
                        }
                        if(!string.IsNullOrEmpty(cancelBlockMemberNo2)) {
                            memberNoList.Add(Convert.ToInt64(cancelBlockMemberNo2));
                        }
                        if(memberNoList.Count > 0) {
                            HSPAmigo.CancelBlockMates(memberNoList, new CallbackAmigoRelationResult());
                        }
                    }
                GUILayout.EndVertical();

                GUILayout.BeginVertical("Box");
                    HSPGUI.LabelAndTextField("Member No[1]", ref autoAddMemberNo1);
                    HSPGUI.LabelAndTextField("Member No[2]", ref autoAddMemberNo2);
                    if (HSPGUI.Button("Request AutoAddMates")) {
                        List<long> memberNoList = new List<long>();
                        if (!string.IsNullOrEmpty(autoAddMemberNo1)) {
                            memberNoList.Add(Convert.ToInt64(autoAddMemberNo1));
                        }
                        if (!string.IsNullOrEmpty(autoAddMemberNo2)) {
                            memberNoList.Add(Convert.ToInt64(autoAddMemberNo2));
                        }
                        if (memberNoList.Count > 0) {
                            // Unlike the other list-based actions, this one reports through
                            // CallbackAmigo, so only the overall result is shown, not a line per
                            // member.
                            HSPAmigo.RequestAutoAddMates(memberNoList, new CallbackAmigo());
                        }
                    }
                GUILayout.EndVertical();
        // Closes the scroll view opened before the back button, then the left column it sits in.
        GUILayout.EndScrollView();
            GUILayout.EndVertical();
            GUILayout.BeginVertical();
                // Reserves half the screen width at full screen height for the output area in the
                // right column.
                Rect rect = GUILayoutUtility.GetRect(Screen.width/2, Screen.height);
                // Redraws whatever the latest callback left in textString; edits typed here are
                // discarded because the return value is not kept.
                GUI.TextArea(rect, textString);
            GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        HSPGUI.RestoreGUI();
    }
    
    /// <summary>
    /// Callback for actions that return one outcome per member; it rebuilds textString from scratch
    /// so only the latest response is shown.
    /// </summary>
    public class CallbackAmigoRelationResult : HSPAmigo.HSPAmigoRelationResultCB
    {
        public void OnReceive(List<HSPAmigo.HSPAmigoRelationResult> relationResultList, HSPResult result) {
            // The using block disposes the HSPResult when the handler finishes, so the result is
            // read entirely inside it.
            using(result)
            {
                // Assigning rather than appending clears the previous response before the new one
                // is written.
                AmigoExample.textString = HSPExampleUtil.GetDisplayHSPResult(result);
                // On failure only the result summary is shown, and the list is not read.
                if(result.IsSuccess()) {
                    // Shows the number of entries first, then one block per member with its number
                    // and outcome, separated by a blank line.
                    AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("Total count", relationResultList.Count);
                    foreach(HSPAmigo.HSPAmigoRelationResult relationResult in relationResultList) {
                        AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("Member No", relationResult.MemberNo);
                        AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("Result", relationResult.Result);
                        AmigoExample.textString += "\n";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Callback for the count-style queries; the count is printed only when the result reports
    /// success.
    /// </summary>
    public class CallbackAmigoMatesCount : HSPAmigo.HSPAmigoMatesCountCB
    {
        public void OnReceive(long count, HSPResult result) {
            using(result)
            {
                AmigoExample.textString = HSPExampleUtil.GetDisplayHSPResult(result);
                if(result.IsSuccess()) {
                    AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("count", count);
                }
            }
        }
    }
    
    /// <summary>
    /// Callback for the paged member queries: it prints how many member numbers came back, then
    /// each number followed by a blank line.
    /// </summary>
    public class CallbackAmigoMates : HSPAmigo.HSPAmigoMatesCB
    {
        public void OnReceive(List<long> memberNos, HSPResult result) {
            using(result)
            {
                AmigoExample.textString = HSPExampleUtil.GetDisplayHSPResult(result);
                if(result.IsSuccess()) {
                    AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("member count", memberNos.Count);
                    foreach(long memberNo in memberNos) {
                        AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("Member No", memberNo);
                        AmigoExample.textString += "\n";
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Callback for the relation queries; on success it prints every field of each relation record,
    /// using GroudId as the library names it.
    /// </summary>
    public class CallbackAmigoRelations : HSPAmigo.HSPAmigoRelationsCB
    {
        public void OnReceive(List<HSPAmigo.HSPAmigoRelationInfo> relationInfos, HSPResult result) {
            using(result)
            {
                AmigoExample.textString = HSPExampleUtil.GetDisplayHSPResult(result);
                if(result.IsSuccess()) {
                    AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("Total count", relationInfos.Count);
                    foreach(HSPAmigo.HSPAmigoRelationInfo relationInfo in relationInfos) {
                        AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("Group Id", relationInfo.GroudId);
                        AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("Member No", relationInfo.MemberNo);
                        AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("Opponent Member No", relationInfo.OpponentMemberNo);
                        AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("RelationCode", relationInfo.Code);
                        AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("SocialPoint", relationInfo.SocialPoint);
                        AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("ExtraData", relationInfo.ExtraData);
                        AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("RegDate", relationInfo.RegDate);
                        AmigoExample.textString += "\n";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Callback for requests that return no data, so the text area shows only the formatted result.
    /// </summary>
    public class CallbackAmigo : HSPAmigo.HSPAmigoCB
    {
        public void OnResult(HSPResult result)
        {
            using (result)
            {
                AmigoExample.textString = HSPExampleUtil.GetDisplayHSPResult(result);
            }
        }
    }

    /// <summary>
    /// Callback for the social point query; the point value is appended only on success, after the
    /// result summary.
    /// </summary>
    public class CallbackAmigoQuerySocialPoint : HSPAmigo.HSPAmigoQuerySocialPointCB
    {
        public void OnReceive(long socialPoint, HSPResult result)
        {
            using (result)
            {
                AmigoExample.textString = HSPExampleUtil.GetDisplayHSPResult(result);
                if (result.IsSuccess())
                {
                    AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("Social Point", socialPoint);
                }
            }
        }
    }

    /// <summary>
    /// Callback for the extra data query; the stored string is appended only on success, after the
    /// result summary.
    /// </summary>
    public class CallbackAmigoQueryExtraData : HSPAmigo.HSPAmigoQueryExtraDataCB
    {
        public void OnReceive(string extraData, HSPResult result)
        {
            using (result)
            {
                AmigoExample.textString = HSPExampleUtil.GetDisplayHSPResult(result);
                if (result.IsSuccess())
                {
                    AmigoExample.textString += HSPExampleUtil.GetDisplayCallbackResult("Extra Data", extraData);
                }
            }
        }
    }
}
