/*
 * Announcement response: a list of AnnounceItem entries plus a publish time. SaveTime defaults to
 * local DateTime.Now at construction and is marked as not required for data-contract
 * serialization.
 */
using PrinoVio.Service;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForAnnounce : OutputBase
    {
        /// <summary>
        /// 发布时间
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime SaveTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 公告列表
        /// </summary>
        public List<AnnounceItem> AnnounceList = new List<AnnounceItem>();
    }
}
