/*
 * Builds two static lookup tables that tie network message types to ushort opcodes, then answers
 * questions about an opcode from them. The static constructor fills C2SClassDic (outgoing message
 * type to opcode) and then S2CClassDic (opcode to incoming message type plus two flags), so every
 * helper sees both tables full. ParseRecvOp reads the first table, while IsNeedDisconn, IsFront
 * and ProcessTimeOut read the second; GetTimeOut picks a value from the opcode alone. A request
 * and its reply are usually linked by a shared opcode: A.wb is sent under A.wd.hkb, and the reply
 * registered under that opcode is typed A.wd. When ProcessTimeOut finds a registered reply type
 * whose static call returns false, it raises a network error and a disconnect-and-reconnect
 * request.
 */
using System;
using System.Collections.Generic;
using GameData;
using UISystem;
using Network;
using StaticText = StaticTabelsSystem.STextUtilsSys;


namespace NetData
{
    /// <summary>
    /// Being static, every table and flag here is shared by the whole process, and no member of
    /// this class removes entries after the static constructor fills them.
    /// </summary>
    public static class NetPackageManager
    {
        /// <summary>
        /// Maps the Type of an outgoing message to the opcode it is sent under. Keys must be
        /// unique, but several types may share one opcode: A.vu and A.vh both use A.vi.hht. Read by
        /// ParseRecvOp.
        /// </summary>
        public static Dictionary<Type, ushort> C2SClassDic = new Dictionary<Type, ushort>();
        public static Dictionary<ushort, ushort> ProtocolNumDic = new Dictionary<ushort, ushort>();

		/// <summary>
		/// Small mutable holder of three values; in S2CClassDic an entry is (reply type, disconnect
		/// flag, front flag). Because it is a class, the dictionary indexer returns the stored
		/// object itself, so writing to its fields changes what later lookups report.
		/// </summary>
		public class Tuple3<T1, T2, T3>
		{
			/// <summary>
			/// Reply message type that ProcessTimeOut hands to FieldsOpUtil.CallStaticFun.
			/// </summary>
			public T1 First;
			/// <summary>
			/// Returned by IsNeedDisconn for this opcode.
			/// </summary>
			public T2 Second;
			/// <summary>
			/// Returned by IsFront for this opcode.
			/// </summary>
			public T3 Third;

			/// <summary>
			/// Stores the three values as given, with no checks, so a null type would be kept and
			/// passed on later.
			/// </summary>
			public Tuple3(T1 first, T2 second, T3 third) {
				First = first;
				Second = second;
				Third = third;
			}
		}

		/// <summary>
		/// Maps an incoming opcode to its reply type and two flags, all fixed during static
		/// construction. For an opcode missing here, IsNeedDisconn and IsFront fall back to
		/// defaults and ProcessTimeOut logs and stops.
		/// </summary>
		public static Dictionary<ushort, Tuple3<Type, bool, bool>> S2CClassDic = new Dictionary<ushort, Tuple3<Type, bool, bool>>();

        /// <summary>
        /// Runs once, before the first use of any static member, and after the field initializers
        /// have created the dictionaries, so the loaders can call Add on them. If either loader
        /// throws (for example, Dictionary.Add on a key already present), the runtime rethrows it
        /// as TypeInitializationException and every later use of the class fails the same way.
        /// </summary>
        static NetPackageManager()
        {
            // Fills the outgoing table. The two loads touch separate dictionaries and neither
            // reads the other, so their order does not affect the result.
            LoadC2SClassDic();

            // Because the static constructor finishes before any outside caller reaches a static
            // member, helpers never see a half-filled table.
            LoadS2CClassDic();
        }

        /// <summary>
        /// Adds one entry per outgoing message type. Each key may appear only once, or Add throws
        /// during static construction. In the default unchecked context, the ushort cast keeps only
        /// the low 16 bits of a larger value computed at run time.
        /// </summary>
        private static void LoadC2SClassDic()
        {
            // Example: ParseRecvOp(typeof(A.wb)) returns A.wd.hkb, and S2CClassDic holds
            // typeof(A.wd) under that same key, so the timeout and flag helpers for this request
            // use the A.wd entry.
            C2SClassDic.Add(typeof(A.wb), (ushort)A.wd.hkb);
            // Unlike most entries, this opcode comes from a call evaluated while the table loads,
            // not from a member of a reply type; the entries for A.ach and A.uw work the same way.
            C2SClassDic.Add(typeof(A.wc), (ushort)A.ad.axv(84368));
            C2SClassDic.Add(typeof(A.uy), (ushort)A.uz.hgu);
            C2SClassDic.Add(typeof(A.vb), (ushort)A.vc.hhc);
            C2SClassDic.Add(typeof(A.vj), (ushort)A.vk.hia);
            // A.vu and A.vh (below) send under the same opcode A.vi.hht, so ParseRecvOp gives both
            // the same number and both replies resolve to the single A.vi entry in S2CClassDic.
            C2SClassDic.Add(typeof(A.vu), (ushort)A.vi.hht);
            C2SClassDic.Add(typeof(A.vq), (ushort)A.vr.hiq);
            C2SClassDic.Add(typeof(A.vd), (ushort)A.ve.hhj);
            C2SClassDic.Add(typeof(A.vf), (ushort)A.vg.hhn);
            C2SClassDic.Add(typeof(A.vh), (ushort)A.vi.hht);
            C2SClassDic.Add(typeof(A.vl), (ushort)A.vm.hie);
            C2SClassDic.Add(typeof(A.abd), (ushort)A.abe.ibb);
            C2SClassDic.Add(typeof(A.abf), (ushort)A.abg.ibh);
            C2SClassDic.Add(typeof(A.wj), (ushort)A.wk.hkt);
            C2SClassDic.Add(typeof(A.wl), (ushort)A.wm.hkx);
            C2SClassDic.Add(typeof(A.aaz), (ushort)A.aba.hyy);
            C2SClassDic.Add(typeof(A.abb), (ushort)A.abc.iaw);
            C2SClassDic.Add(typeof(A.abr), (ushort)A.abs.icm);
            C2SClassDic.Add(typeof(A.xo), (ushort)A.xp.hoa);
            C2SClassDic.Add(typeof(A.abx), (ushort)A.aby.idc);
            C2SClassDic.Add(typeof(A.abv), (ushort)A.abw.icw);
            C2SClassDic.Add(typeof(A.abt), (ushort)A.abu.icr);
            C2SClassDic.Add(typeof(A.aav), (ushort)A.aaw.hyn);
            C2SClassDic.Add(typeof(A.xq), (ushort)A.xr.hol);
            C2SClassDic.Add(typeof(A.xu), (ushort)A.xv.hpc);
            C2SClassDic.Add(typeof(A.yd), (ushort)A.ye.hqd);
            C2SClassDic.Add(typeof(A.yf), (ushort)A.yg.hqm);
            C2SClassDic.Add(typeof(A.yv), (ushort)A.yw.hsq);
            C2SClassDic.Add(typeof(A.yr), (ushort)A.ys.hrw);
            C2SClassDic.Add(typeof(A.yt), (ushort)A.yu.hsh);
            C2SClassDic.Add(typeof(A.yh), (ushort)A.yi.hqu);
            C2SClassDic.Add(typeof(A.yj), (ushort)A.yk.hqy);
            C2SClassDic.Add(typeof(A.yl), (ushort)A.ym.hrf);
            C2SClassDic.Add(typeof(A.yn), (ushort)A.yo.hrm);
            C2SClassDic.Add(typeof(A.acb), (ushort)A.acc.idk);
            C2SClassDic.Add(typeof(A.yp), (ushort)A.yq.hrq);
            C2SClassDic.Add(typeof(A.act), (ushort)A.acu.ifh);
			// A.xf and A.xi share A.xj.hnh, just as A.wi and A.xw share A.xx.hpi further down.
			C2SClassDic.Add(typeof(A.xf), (ushort)A.xj.hnh);
            C2SClassDic.Add(typeof(A.xi), (ushort)A.xj.hnh);
            C2SClassDic.Add(typeof(A.xk), (ushort)A.xl.hno);
            C2SClassDic.Add(typeof(A.xg), (ushort)A.xh.hna);
            C2SClassDic.Add(typeof(A.wg), (ushort)A.wh.hkk);
            C2SClassDic.Add(typeof(A.wi), (ushort)A.xx.hpi);
            C2SClassDic.Add(typeof(A.ach), (ushort)A.ad.axv(84372));
            C2SClassDic.Add(typeof(A.acj), (ushort)A.ack.ieh);
            C2SClassDic.Add(typeof(A.acl), (ushort)A.acm.ien);
            C2SClassDic.Add(typeof(A.acn), (ushort)A.aco.iet);
            C2SClassDic.Add(typeof(A.acv), (ushort)A.acw.ifo);
            C2SClassDic.Add(typeof(A.we), (ushort)A.wf.hkg);
            C2SClassDic.Add(typeof(A.xd), (ushort)A.xe.hmt);
            C2SClassDic.Add(typeof(A.xz), (ushort)A.ya.hpq);
            C2SClassDic.Add(typeof(A.xw), (ushort)A.xx.hpi);
            C2SClassDic.Add(typeof(A.yb), (ushort)A.yc.hpx);
            C2SClassDic.Add(typeof(A.vv), (ushort)A.vw.hjg);
            C2SClassDic.Add(typeof(A.acp), (ushort)A.acq.iez);
            C2SClassDic.Add(typeof(A.acr), (ushort)A.acs.ifd);
            C2SClassDic.Add(typeof(A.yx), (ushort)A.yy.hsv);
            C2SClassDic.Add(typeof(A.zb), (ushort)A.zc.htf);
            C2SClassDic.Add(typeof(A.yz), (ushort)A.za.hsz);
            C2SClassDic.Add(typeof(A.zd), (ushort)A.ze.hti);
            C2SClassDic.Add(typeof(A.zf), (ushort)A.zg.htm);
            C2SClassDic.Add(typeof(A.zh), (ushort)A.zi.htr);
            C2SClassDic.Add(typeof(A.zj), (ushort)A.zk.htx);
            C2SClassDic.Add(typeof(A.xs), (ushort)A.xt.hox);
            C2SClassDic.Add(typeof(A.zl), (ushort)A.zm.hud);
            C2SClassDic.Add(typeof(A.uw), (ushort)A.ad.axv(84376));
            C2SClassDic.Add(typeof(A.vx), (ushort)A.vy.hjm);
            C2SClassDic.Add(typeof(A.vz), (ushort)A.wa.hjy);
            C2SClassDic.Add(typeof(A.acf), (ushort)A.acg.idu);
            C2SClassDic.Add(typeof(A.acd), (ushort)A.ace.ido);
            C2SClassDic.Add(typeof(A.abh), (ushort)A.abi.ibn);
            C2SClassDic.Add(typeof(A.wv), (ushort)A.ww.hlv);
            C2SClassDic.Add(typeof(A.wt), (ushort)A.wu.hlp);
            C2SClassDic.Add(typeof(A.wp), (ushort)A.wq.hlf);
            C2SClassDic.Add(typeof(A.wr), (ushort)A.ws.hlk);
            C2SClassDic.Add(typeof(A.wx), (ushort)A.wy.hmc);
            C2SClassDic.Add(typeof(A.wz), (ushort)A.xa.hmh);
            C2SClassDic.Add(typeof(A.abz), (ushort)A.aca.idg);
            C2SClassDic.Add(typeof(A.zn), (ushort)A.zo.hum);
            C2SClassDic.Add(typeof(A.xb), (ushort)A.xc.hmm);
            C2SClassDic.Add(typeof(A.abp), (ushort)A.abq.icg);
            C2SClassDic.Add(typeof(A.ur), (ushort)A.us.hgh);
            C2SClassDic.Add(typeof(A.zt), (ushort)A.zu.hvo);
            C2SClassDic.Add(typeof(A.aar), (ushort)A.aas.hye);
            C2SClassDic.Add(typeof(A.zz), (ushort)A.aaa.hvz);
            C2SClassDic.Add(typeof(A.zv), (ushort)A.zw.hvs);
            C2SClassDic.Add(typeof(A.zx), (ushort)A.zy.hvv);
            C2SClassDic.Add(typeof(A.zp), (ushort)A.zq.hus);
            C2SClassDic.Add(typeof(A.zr), (ushort)A.zs.hvj);
            C2SClassDic.Add(typeof(A.aan), (ushort)A.aao.hxv);
            C2SClassDic.Add(typeof(A.aaf), (ushort)A.aag.hwx);
            C2SClassDic.Add(typeof(A.aah), (ushort)A.aai.hxg);
            C2SClassDic.Add(typeof(A.aab), (ushort)A.aac.hwk);
            C2SClassDic.Add(typeof(A.aal), (ushort)A.aam.hxp);
            C2SClassDic.Add(typeof(A.aap), (ushort)A.aaq.hya);
            C2SClassDic.Add(typeof(A.aad), (ushort)A.aae.hwt);
            C2SClassDic.Add(typeof(A.aaj), (ushort)A.aak.hxk);
            C2SClassDic.Add(typeof(A.aat), (ushort)A.aau.hyh);
            C2SClassDic.Add(typeof(A.aax), (ushort)A.aay.hyt);
            C2SClassDic.Add(typeof(A.ut), (ushort)A.uu.hgo);
            C2SClassDic.Add(typeof(A.xm), (ushort)A.xn.hnu);
        }

        /// <summary>
        /// Adds one entry per incoming opcode, and each key must be unique or static construction
        /// fails. Both flags are computed once here by comparing a call result with zero, so a
        /// nonzero result gives true and zero gives false.
        /// </summary>
        private static void LoadS2CClassDic()
        {
            S2CClassDic.Add((ushort)A.wd.hkb, new Tuple3<Type, bool, bool>(typeof(A.wd), A.ad.axv(84380) != 0, A.ad.axv(84384) != 0));
            // This opcode, like A.va.hgv, A.vt.hiv and A.aci.iee, has no request type mapped to it
            // in C2SClassDic, so only lookups by opcode reach it.
            S2CClassDic.Add((ushort)A.ux.hgr, new Tuple3<Type, bool, bool>(typeof(A.ux), A.ad.axv(84388) != 0, A.ad.axv(84392) != 0));
            S2CClassDic.Add((ushort)A.uz.hgu, new Tuple3<Type, bool, bool>(typeof(A.uz), A.ad.axv(84396) != 0, A.ad.axv(84400) != 0));
            S2CClassDic.Add((ushort)A.va.hgv, new Tuple3<Type, bool, bool>(typeof(A.va), A.ad.axv(84404) != 0, A.ad.axv(84408) != 0));
            S2CClassDic.Add((ushort)A.vc.hhc, new Tuple3<Type, bool, bool>(typeof(A.vc), A.ad.axv(84412) != 0, A.ad.axv(84416) != 0));
            S2CClassDic.Add((ushort)A.vk.hia, new Tuple3<Type, bool, bool>(typeof(A.vk), A.ad.axv(84420) != 0, A.ad.axv(84424) != 0));
            S2CClassDic.Add((ushort)A.ve.hhj, new Tuple3<Type, bool, bool>(typeof(A.ve), A.ad.axv(84428) != 0, A.ad.axv(84432) != 0));
            S2CClassDic.Add((ushort)A.vm.hie, new Tuple3<Type, bool, bool>(typeof(A.vm), A.ad.axv(84436) != 0, A.ad.axv(84440) != 0));
            S2CClassDic.Add((ushort)A.vg.hhn, new Tuple3<Type, bool, bool>(typeof(A.vg), A.ad.axv(84444) != 0, A.ad.axv(84448) != 0));
            // Shared reply entry for the requests A.vu and A.vh, which both map to A.vi.hht.
            S2CClassDic.Add((ushort)A.vi.hht, new Tuple3<Type, bool, bool>(typeof(A.vi), A.ad.axv(84452) != 0, A.ad.axv(84456) != 0));
            S2CClassDic.Add((ushort)A.vr.hiq, new Tuple3<Type, bool, bool>(typeof(A.vr), A.ad.axv(84460) != 0, A.ad.axv(84464) != 0));
            S2CClassDic.Add((ushort)A.vt.hiv, new Tuple3<Type, bool, bool>(typeof(A.vt), A.ad.axv(84468) != 0, A.ad.axv(84472) != 0));
            S2CClassDic.Add((ushort)A.abe.ibb, new Tuple3<Type, bool, bool>(typeof(A.abe), A.ad.axv(84476) != 0, A.ad.axv(84480) != 0));
            S2CClassDic.Add((ushort)A.abg.ibh, new Tuple3<Type, bool, bool>(typeof(A.abg), A.ad.axv(84484) != 0, A.ad.axv(84488) != 0));
            S2CClassDic.Add((ushort)A.wk.hkt, new Tuple3<Type, bool, bool>(typeof(A.wk), A.ad.axv(84492) != 0, A.ad.axv(84496) != 0));
            S2CClassDic.Add((ushort)A.wm.hkx, new Tuple3<Type, bool, bool>(typeof(A.wm), A.ad.axv(84500) != 0, A.ad.axv(84504) != 0));
            S2CClassDic.Add((ushort)A.aba.hyy, new Tuple3<Type, bool, bool>(typeof(A.aba), A.ad.axv(84508) != 0, A.ad.axv(84512) != 0));
            S2CClassDic.Add((ushort)A.wq.hlf, new Tuple3<Type, bool, bool>(typeof(A.wq), A.ad.axv(84516) != 0, A.ad.axv(84520) != 0));
            S2CClassDic.Add((ushort)A.ws.hlk, new Tuple3<Type, bool, bool>(typeof(A.ws), A.ad.axv(84524) != 0, A.ad.axv(84528) != 0));
            S2CClassDic.Add((ushort)A.ye.hqd, new Tuple3<Type, bool, bool>(typeof(A.ye), A.ad.axv(84532) != 0, A.ad.axv(84536) != 0));
            S2CClassDic.Add((ushort)A.ys.hrw, new Tuple3<Type, bool, bool>(typeof(A.ys), A.ad.axv(84540) != 0, A.ad.axv(84544) != 0));
            S2CClassDic.Add((ushort)A.yu.hsh, new Tuple3<Type, bool, bool>(typeof(A.yu), A.ad.axv(84548) != 0, A.ad.axv(84552) != 0));
            S2CClassDic.Add((ushort)A.zm.hud, new Tuple3<Type, bool, bool>(typeof(A.zm), A.ad.axv(84556) != 0, A.ad.axv(84560) != 0));
            S2CClassDic.Add((ushort)A.yg.hqm, new Tuple3<Type, bool, bool>(typeof(A.yg), A.ad.axv(84564) != 0, A.ad.axv(84568) != 0));
            S2CClassDic.Add((ushort)A.yw.hsq, new Tuple3<Type, bool, bool>(typeof(A.yw), A.ad.axv(84572) != 0, A.ad.axv(84576) != 0));
            S2CClassDic.Add((ushort)A.yi.hqu, new Tuple3<Type, bool, bool>(typeof(A.yi), A.ad.axv(84580) != 0, A.ad.axv(84584) != 0));
            S2CClassDic.Add((ushort)A.yk.hqy, new Tuple3<Type, bool, bool>(typeof(A.yk), A.ad.axv(84588) != 0, A.ad.axv(84592) != 0));
            S2CClassDic.Add((ushort)A.ym.hrf, new Tuple3<Type, bool, bool>(typeof(A.ym), A.ad.axv(84596) != 0, A.ad.axv(84600) != 0));
            S2CClassDic.Add((ushort)A.yo.hrm, new Tuple3<Type, bool, bool>(typeof(A.yo), A.ad.axv(84604) != 0, A.ad.axv(84608) != 0));
            S2CClassDic.Add((ushort)A.xp.hoa, new Tuple3<Type, bool, bool>(typeof(A.xp), A.ad.axv(84612) != 0, A.ad.axv(84616) != 0));
            S2CClassDic.Add((ushort)A.xr.hol, new Tuple3<Type, bool, bool>(typeof(A.xr), A.ad.axv(84620) != 0, A.ad.axv(84624) != 0));
            S2CClassDic.Add((ushort)A.xv.hpc, new Tuple3<Type, bool, bool>(typeof(A.xv), A.ad.axv(84628) != 0, A.ad.axv(84632) != 0));
            S2CClassDic.Add((ushort)A.xt.hox, new Tuple3<Type, bool, bool>(typeof(A.xt), A.ad.axv(84636) != 0, A.ad.axv(84640) != 0));
            S2CClassDic.Add((ushort)A.abs.icm, new Tuple3<Type, bool, bool>(typeof(A.abs), A.ad.axv(84644) != 0, A.ad.axv(84648) != 0));
            S2CClassDic.Add((ushort)A.aby.idc, new Tuple3<Type, bool, bool>(typeof(A.aby), A.ad.axv(84652) != 0, A.ad.axv(84656) != 0));
            S2CClassDic.Add((ushort)A.abw.icw, new Tuple3<Type, bool, bool>(typeof(A.abw), A.ad.axv(84660) != 0, A.ad.axv(84664) != 0));
            S2CClassDic.Add((ushort)A.abu.icr, new Tuple3<Type, bool, bool>(typeof(A.abu), A.ad.axv(84668) != 0, A.ad.axv(84672) != 0));
            S2CClassDic.Add((ushort)A.aaw.hyn, new Tuple3<Type, bool, bool>(typeof(A.aaw), A.ad.axv(84676) != 0, A.ad.axv(84680) != 0));
            S2CClassDic.Add((ushort)A.abc.iaw, new Tuple3<Type, bool, bool>(typeof(A.abc), A.ad.axv(84684) != 0, A.ad.axv(84688) != 0));
            S2CClassDic.Add((ushort)A.yq.hrq, new Tuple3<Type, bool, bool>(typeof(A.yq), A.ad.axv(84692) != 0, A.ad.axv(84696) != 0));
            S2CClassDic.Add((ushort)A.acc.idk, new Tuple3<Type, bool, bool>(typeof(A.acc), A.ad.axv(84700) != 0, A.ad.axv(84704) != 0));
            S2CClassDic.Add((ushort)A.acu.ifh, new Tuple3<Type, bool, bool>(typeof(A.acu), A.ad.axv(84708) != 0, A.ad.axv(84712) != 0));
            S2CClassDic.Add((ushort)A.xj.hnh, new Tuple3<Type, bool, bool>(typeof(A.xj), A.ad.axv(84716) != 0, A.ad.axv(84720) != 0));
            S2CClassDic.Add((ushort)A.xl.hno, new Tuple3<Type, bool, bool>(typeof(A.xl), A.ad.axv(84724) != 0, A.ad.axv(84728) != 0));
            S2CClassDic.Add((ushort)A.wh.hkk, new Tuple3<Type, bool, bool>(typeof(A.wh), A.ad.axv(84732) != 0, A.ad.axv(84736) != 0));
            S2CClassDic.Add((ushort)A.xh.hna, new Tuple3<Type, bool, bool>(typeof(A.xh), A.ad.axv(84740) != 0, A.ad.axv(84744) != 0));
            S2CClassDic.Add((ushort)A.aci.iee, new Tuple3<Type, bool, bool>(typeof(A.aci), A.ad.axv(84748) != 0, A.ad.axv(84752) != 0));
            S2CClassDic.Add((ushort)A.ack.ieh, new Tuple3<Type, bool, bool>(typeof(A.ack), A.ad.axv(84756) != 0, A.ad.axv(84760) != 0));
            S2CClassDic.Add((ushort)A.acm.ien, new Tuple3<Type, bool, bool>(typeof(A.acm), A.ad.axv(84764) != 0, A.ad.axv(84768) != 0));
            S2CClassDic.Add((ushort)A.aco.iet, new Tuple3<Type, bool, bool>(typeof(A.aco), A.ad.axv(84772) != 0, A.ad.axv(84776) != 0));
            S2CClassDic.Add((ushort)A.acw.ifo, new Tuple3<Type, bool, bool>(typeof(A.acw), A.ad.axv(84780) != 0, A.ad.axv(84784) != 0));
            S2CClassDic.Add((ushort)A.wf.hkg, new Tuple3<Type, bool, bool>(typeof(A.wf), A.ad.axv(84788) != 0, A.ad.axv(84792) != 0));
            S2CClassDic.Add((ushort)A.xe.hmt, new Tuple3<Type, bool, bool>(typeof(A.xe), A.ad.axv(84796) != 0, A.ad.axv(84800) != 0));
            S2CClassDic.Add((ushort)A.ya.hpq, new Tuple3<Type, bool, bool>(typeof(A.ya), A.ad.axv(84804) != 0, A.ad.axv(84808) != 0));
            // Shared reply entry for the requests A.wi and A.xw, which both map to A.xx.hpi.
            S2CClassDic.Add((ushort)A.xx.hpi, new Tuple3<Type, bool, bool>(typeof(A.xx), A.ad.axv(84812) != 0, A.ad.axv(84816) != 0));
            S2CClassDic.Add((ushort)A.yc.hpx, new Tuple3<Type, bool, bool>(typeof(A.yc), A.ad.axv(84820) != 0, A.ad.axv(84824) != 0));
            S2CClassDic.Add((ushort)A.vw.hjg, new Tuple3<Type, bool, bool>(typeof(A.vw), A.ad.axv(84828) != 0, A.ad.axv(84832) != 0));
            S2CClassDic.Add((ushort)A.acq.iez, new Tuple3<Type, bool, bool>(typeof(A.acq), A.ad.axv(84836) != 0, A.ad.axv(84840) != 0));
            S2CClassDic.Add((ushort)A.acs.ifd, new Tuple3<Type, bool, bool>(typeof(A.acs), A.ad.axv(84844) != 0, A.ad.axv(84848) != 0));
            S2CClassDic.Add((ushort)A.yy.hsv, new Tuple3<Type, bool, bool>(typeof(A.yy), A.ad.axv(84852) != 0, A.ad.axv(84856) != 0));
            S2CClassDic.Add((ushort)A.zc.htf, new Tuple3<Type, bool, bool>(typeof(A.zc), A.ad.axv(84860) != 0, A.ad.axv(84864) != 0));
            S2CClassDic.Add((ushort)A.za.hsz, new Tuple3<Type, bool, bool>(typeof(A.za), A.ad.axv(84868) != 0, A.ad.axv(84872) != 0));
            S2CClassDic.Add((ushort)A.ze.hti, new Tuple3<Type, bool, bool>(typeof(A.ze), A.ad.axv(84876) != 0, A.ad.axv(84880) != 0));
            S2CClassDic.Add((ushort)A.zg.htm, new Tuple3<Type, bool, bool>(typeof(A.zg), A.ad.axv(84884) != 0, A.ad.axv(84888) != 0));
            S2CClassDic.Add((ushort)A.zi.htr, new Tuple3<Type, bool, bool>(typeof(A.zi), A.ad.axv(84892) != 0, A.ad.axv(84896) != 0));
            S2CClassDic.Add((ushort)A.zk.htx, new Tuple3<Type, bool, bool>(typeof(A.zk), A.ad.axv(84900) != 0, A.ad.axv(84904) != 0));
            S2CClassDic.Add((ushort)A.vy.hjm, new Tuple3<Type, bool, bool>(typeof(A.vy), A.ad.axv(84908) != 0, A.ad.axv(84912) != 0));
            S2CClassDic.Add((ushort)A.wa.hjy, new Tuple3<Type, bool, bool>(typeof(A.wa), A.ad.axv(84916) != 0, A.ad.axv(84920) != 0));
            S2CClassDic.Add((ushort)A.ace.ido, new Tuple3<Type, bool, bool>(typeof(A.ace), A.ad.axv(84924) != 0, A.ad.axv(84928) != 0));
            S2CClassDic.Add((ushort)A.acg.idu, new Tuple3<Type, bool, bool>(typeof(A.acg), A.ad.axv(84932) != 0, A.ad.axv(84936) != 0));
            S2CClassDic.Add((ushort)A.abi.ibn, new Tuple3<Type, bool, bool>(typeof(A.abi), A.ad.axv(84940) != 0, A.ad.axv(84944) != 0));
            S2CClassDic.Add((ushort)A.ww.hlv, new Tuple3<Type, bool, bool>(typeof(A.ww), A.ad.axv(84948) != 0, A.ad.axv(84952) != 0));
            S2CClassDic.Add((ushort)A.wu.hlp, new Tuple3<Type, bool, bool>(typeof(A.wu), A.ad.axv(84956) != 0, A.ad.axv(84960) != 0));
            S2CClassDic.Add((ushort)A.wy.hmc, new Tuple3<Type, bool, bool>(typeof(A.wy), A.ad.axv(84964) != 0, A.ad.axv(84968) != 0));
            S2CClassDic.Add((ushort)A.xa.hmh, new Tuple3<Type, bool, bool>(typeof(A.xa), A.ad.axv(84972) != 0, A.ad.axv(84976) != 0));
            S2CClassDic.Add((ushort)A.aca.idg, new Tuple3<Type, bool, bool>(typeof(A.aca), A.ad.axv(84980) != 0, A.ad.axv(84984) != 0));
            S2CClassDic.Add((ushort)A.zo.hum, new Tuple3<Type, bool, bool>(typeof(A.zo), A.ad.axv(84988) != 0, A.ad.axv(84992) != 0));
            S2CClassDic.Add((ushort)A.xc.hmm, new Tuple3<Type, bool, bool>(typeof(A.xc), A.ad.axv(84996) != 0, A.ad.axv(85000) != 0));
            S2CClassDic.Add((ushort)A.abq.icg, new Tuple3<Type, bool, bool>(typeof(A.abq), A.ad.axv(85004) != 0, A.ad.axv(85008) != 0));
            S2CClassDic.Add((ushort)A.us.hgh, new Tuple3<Type, bool, bool>(typeof(A.us), A.ad.axv(85012) != 0, A.ad.axv(85016) != 0));
            S2CClassDic.Add((ushort)A.zu.hvo, new Tuple3<Type, bool, bool>(typeof(A.zu), A.ad.axv(85020) != 0, A.ad.axv(85024) != 0));
            S2CClassDic.Add((ushort)A.aas.hye, new Tuple3<Type, bool, bool>(typeof(A.aas), A.ad.axv(85028) != 0, A.ad.axv(85032) != 0));
            S2CClassDic.Add((ushort)A.aaa.hvz, new Tuple3<Type, bool, bool>(typeof(A.aaa), A.ad.axv(85036) != 0, A.ad.axv(85040) != 0));
            S2CClassDic.Add((ushort)A.zw.hvs, new Tuple3<Type, bool, bool>(typeof(A.zw), A.ad.axv(85044) != 0, A.ad.axv(85048) != 0));
            S2CClassDic.Add((ushort)A.zy.hvv, new Tuple3<Type, bool, bool>(typeof(A.zy), A.ad.axv(85052) != 0, A.ad.axv(85056) != 0));
            S2CClassDic.Add((ushort)A.zq.hus, new Tuple3<Type, bool, bool>(typeof(A.zq), A.ad.axv(85060) != 0, A.ad.axv(85064) != 0));
            S2CClassDic.Add((ushort)A.zs.hvj, new Tuple3<Type, bool, bool>(typeof(A.zs), A.ad.axv(85068) != 0, A.ad.axv(85072) != 0));
            S2CClassDic.Add((ushort)A.aao.hxv, new Tuple3<Type, bool, bool>(typeof(A.aao), A.ad.axv(85076) != 0, A.ad.axv(85080) != 0));
            S2CClassDic.Add((ushort)A.aag.hwx, new Tuple3<Type, bool, bool>(typeof(A.aag), A.ad.axv(85084) != 0, A.ad.axv(85088) != 0));
            S2CClassDic.Add((ushort)A.aai.hxg, new Tuple3<Type, bool, bool>(typeof(A.aai), A.ad.axv(85092) != 0, A.ad.axv(85096) != 0));
            S2CClassDic.Add((ushort)A.aac.hwk, new Tuple3<Type, bool, bool>(typeof(A.aac), A.ad.axv(85100) != 0, A.ad.axv(85104) != 0));
            S2CClassDic.Add((ushort)A.aam.hxp, new Tuple3<Type, bool, bool>(typeof(A.aam), A.ad.axv(85108) != 0, A.ad.axv(85112) != 0));
            S2CClassDic.Add((ushort)A.aaq.hya, new Tuple3<Type, bool, bool>(typeof(A.aaq), A.ad.axv(85116) != 0, A.ad.axv(85120) != 0));
            S2CClassDic.Add((ushort)A.aae.hwt, new Tuple3<Type, bool, bool>(typeof(A.aae), A.ad.axv(85124) != 0, A.ad.axv(85128) != 0));
            S2CClassDic.Add((ushort)A.aak.hxk, new Tuple3<Type, bool, bool>(typeof(A.aak), A.ad.axv(85132) != 0, A.ad.axv(85136) != 0));
            S2CClassDic.Add((ushort)A.aau.hyh, new Tuple3<Type, bool, bool>(typeof(A.aau), A.ad.axv(85140) != 0, A.ad.axv(85144) != 0));
            S2CClassDic.Add((ushort)A.aay.hyt, new Tuple3<Type, bool, bool>(typeof(A.aay), A.ad.axv(85148) != 0, A.ad.axv(85152) != 0));
            S2CClassDic.Add((ushort)A.uu.hgo, new Tuple3<Type, bool, bool>(typeof(A.uu), A.ad.axv(85156) != 0, A.ad.axv(85160) != 0));
            S2CClassDic.Add((ushort)A.xn.hnu, new Tuple3<Type, bool, bool>(typeof(A.xn), A.ad.axv(85164) != 0, A.ad.axv(85168) != 0));
        }

		/// <summary>
		/// Returns the opcode registered for an outgoing message type, widened to int. If the type
		/// is not in C2SClassDic, it returns the fallback value from the call. A null type makes
		/// ContainsKey throw ArgumentNullException. Example: typeof(A.xw) and typeof(A.wi) both
		/// give A.xx.hpi.
		/// </summary>
		public static int ParseRecvOp(Type type) {
			return C2SClassDic.ContainsKey(type) ? C2SClassDic[type] : A.ad.axv(85172);
		}

        //网络请求超时时间
        public static float GetTimeOut(ushort op)
        {
            // The zero opcode is tested first, so this branch wins even if a constant checked
            // below also equals zero.
            if (op == 0)
                return A.ad.nao(85176);
            // Only A.xt.hox gets this value.
            if (op == A.xt.hox)
                return A.ad.nao(85180);
            // Both members are compared with op directly, so these branches apply whether or not
            // the opcode is registered in either table.
            if (op == A.vy.hjm || op == A.aau.hyh)
                return A.ad.nao(85184);
            // Every other opcode, registered or not, falls through to this default.
            return A.ad.nao(85188);
        }


        //网络请求需要断开连接
         public static bool IsNeedDisconn(ushort op)
		{
			// For a registered opcode, reads the tuple's Second flag; unregistered opcodes get a
			// fallback, a call result compared with zero. Example: for A.vi.hht it returns the
			// flag stored in the A.vi entry, which serves both the A.vu and A.vh requests.
			return S2CClassDic.ContainsKey(op) ? S2CClassDic[op].Second : A.ad.axv(85192) != 0;
		}

		//前段处理的http统一回包
        public static bool IsFront(ushort op)
        {
            // Same lookup as IsNeedDisconn, but it returns the Third flag and uses its own
            // fallback call.
            return S2CClassDic.ContainsKey(op) ? S2CClassDic[op].Third : A.ad.axv(85196) != 0;
        }

        /// <summary>
        /// Handles a request to opcode op that ran out of time. For an unregistered op, nothing
        /// happens beyond a log line. Otherwise the outcome depends on the bool that
        /// FieldsOpUtil.CallStaticFun returns for the reply type.
        /// </summary>
        public static void ProcessTimeOut(ushort op)
        {
            // This guard is required because the indexer below would throw KeyNotFoundException
            // for an unregistered op.
            if (!S2CClassDic.ContainsKey(op))
            {
                // Logs an error built from op, then returns without showing a message or
                // requesting reconnection.
                UnityEngine.Debug.LogError(A.ag.ayk(62022) + op);
                return;
            }

            // The argument array's length comes from a call, and its elements all start as null. A
            // true result ends handling here; only a false result runs the error and reconnect
            // steps.
            if (!FieldsOpUtil.CallStaticFun(S2CClassDic[op].First, A.ag.ayk(62129), new object[A.ad.axv(85200)]))
            {
                // May be null, in which case the message step is skipped but the reconnect request
                // below still runs.
                var loginBhvr = A.aei<A.agr, LoginBhvr>.iya();
                if (loginBhvr != null) {
                    // Passes the NETWORK_ERROR text type together with a flag and a value, both
                    // computed from calls.
                    loginBhvr.jup(StaticText.TextType.NETWORK_ERROR, A.ad.axv(85208) != 0, A.ad.axv(85212));
                }
                // Runs after the optional message whether or not loginBhvr was found, passing
                // SERVER_ERRO_RECCONECTED as the disconnect type.
                A.aed<A.aeb>.iun().itz(Network.DisconncetType.SERVER_ERRO_RECCONECTED);    //断线重连
            }
        }
    }
}
