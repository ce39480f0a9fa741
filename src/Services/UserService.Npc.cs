/*
 * Loads the NPC table once on first use and answers lookups from that cached list: by id, at
 * random among NPCs whose unlock level the player's diner level has reached, and when setting the
 * player's current NPC, which is saved at once.
 */
using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;
using Melsatra;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region Npc
        [Preload]
        public List<Npc> NpcList {
            get{
                if (_NpcList == null)
                    _NpcList = NpcDao.GetAll().ToList();

                return _NpcList;
            }
        }
        private List<Npc> _NpcList;

        public Npc GetNpc(int npcId)
        {
            return NpcList.FirstOrDefault(x=>x.NpcId == npcId);
        }

        /// <summary>
        /// A random NPC among those unlocked at the player's diner level, or null if none is.
        /// </summary>
        public Npc GetRandomNpc()
        {
            List<Npc> candidateList = NpcList.Where(x=>x.UnlockDinerLevel <= UserData.DinerLevel).ToList();
            return candidateList.Count == 0 ? null : candidateList[SecureRandom.Range(0, candidateList.Count)];
        }

        public void ForceUpdateCurrentNpc(int npcId)
        {
            UserData.CurrentNpcId = npcId;
            // CurrentNpcId keeps the given id even when GetNpc finds no match and CurrentNpc
            // becomes null.
            UserData.CurrentNpc = GetNpc(npcId);
            UserDataDao.Save(UserData);
        }
        #endregion
    }
}
