/*
 * One mail entry: sequence number, sender, type, messages, item id with value, time, nickname and
 * time-limit flag.
 */
using UnityEngine;
using System;

public class MailInfo {

    public int mailSeq;
    public string from;
    public int type;
    public string msg;
    public string popMsg;
    public string itemId;
    public int val;
    public DateTime time;
    public string nickname;
    public bool limitTime;

}
