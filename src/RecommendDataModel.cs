/*
 * Shape of the recommendation response: status fields plus one Data entry per recommended game,
 * with icon and download links.
 */
using System.Collections.Generic;

public class RecommendDataModel
{
    public int status;
    public int code;
    public string message;
    public List<Data> data;

    public class Data
    {
        public int id;

        public string name;
        public string icon_url;
        public int size;

        public int players_number;

        public string download_url;

        public string user_comment;

        public int order;
    }
}
