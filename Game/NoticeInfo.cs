/*
 * One notice record: ids, type, status, several messages, image URL, link, start and end
 * timestamps as strings, raw JSON, creation date, an extra string and a step.
 */
using UnityEngine;
using System;

public class NoticeInfo
{
        public int notice_seq;
        public int notice_type;
        public int status;
        public string msg_complete;
        public string msg_inbox;
        public string msg_gain;
        public string img_url;
        public string link;
        public string start_ts;
        public string end_ts;
        public string jsonData;
        public DateTime createDate;

        public string extraStr;
        public int step;
}
