/*
 * Plain data holder for one advertisement: title, link, display order and placement, each a simple
 * get/set wrapper over a private field. String fields start as empty strings rather than null and
 * Sort starts at 0, so a new instance can be read without null checks.
 */
namespace PrinoVio.Service
{
    public class AdInfo
    {
        //标题
        private string title = "";
        //地址
        private string url = "";
        //顺序
        private int sort;
        //广告位置
        private string adLocation = "";

        /// <summary>
        /// 广告标题
        /// </summary>
        public string Title 
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }

        /// <summary>
        /// 广告链接地址
        /// </summary>
        public string Url
        {
            get
            {
                return this.url;
            }
            set
            {
                this.url = value;
            }
        }

        /// <summary>
        /// 广告显示顺序
        /// </summary>
        public int Sort
        {
            get
            {
                return this.sort;
            }
            set
            {
                this.sort = value;
            }
        }

        /// <summary>
        /// 广告位置
        /// </summary>
        public string AdLocation
        {
            get
            {
                return this.adLocation;
            }
            set
            {
                this.adLocation = value;
            }
        }
    }
}
