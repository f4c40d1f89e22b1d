/*
 * Tests ShopVideoHelper inside the fixture's shared transaction. Camera records go through save, a
 * paged list by shop code, update, a failed update of an unknown id and delete. GetShopVideoInfo
 * is then checked for which camera it picks for a machine and for how it frames a settlement
 * period in time.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class ShopVideoHelperTests
    {
        private readonly Transaction _transaction;

        public ShopVideoHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void VideoIsWrittenListedByShopUpdatedAndDeleted()
        {
            // A fresh shop code for each run means the list filter can only match this test's row.
            string shop = "V" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var video = new SHOPVIDEOModel { SERVERPARTCODE = "918001", SHOPCODE = shop, CHANEL_NAME = "door", VIDEO_IP = "3" };
            Assert.True(ShopVideoHelper.SynchroSHOPVIDEO(_transaction, video));
            int total = 0;
            Assert.Equal(video.SHOPVIDEO_ID, Assert.Single(ShopVideoHelper.GetSHOPVIDEOList(_transaction, ref total, new SearchModel<SHOPVIDEOModel>
            {
                SearchParameter = new SHOPVIDEOModel { SHOPCODE = shop }, PageIndex = 1, PageSize = 10
            })).SHOPVIDEO_ID);

            video.CHANEL_NAME = "till";
            Assert.True(ShopVideoHelper.SynchroSHOPVIDEO(_transaction, video));
            Assert.Equal("till", ShopVideoHelper.GetSHOPVIDEODetail(_transaction, video.SHOPVIDEO_ID.Value).CHANEL_NAME);
            // Id 999999991 has no row, so the update returns false.
            Assert.False(ShopVideoHelper.SynchroSHOPVIDEO(_transaction, new SHOPVIDEOModel { SHOPVIDEO_ID = 999999991 }));
            Assert.True(ShopVideoHelper.DeleteSHOPVIDEO(_transaction, video.SHOPVIDEO_ID));
            // After the delete, the detail object comes back with a null SHOPVIDEO_ID.
            Assert.Null(ShopVideoHelper.GetSHOPVIDEODetail(_transaction, video.SHOPVIDEO_ID.Value).SHOPVIDEO_ID);
        }

        [Fact]
        public void ShopVideoPrefersTheTillsCameraAndFramesTheSettlement()
        {
            // Two extranet entries, VEDIO_TYPE 1000 and 2000; the cameras below each hang off one
            // of them.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_EXCHANGE.T_EXTRANETDETAIL (EXTRANETDETAIL_ID, VEDIO_TYPE, LOGUSERNAME)
                SELECT 9180001, 1000, 'plain' FROM DUAL UNION ALL SELECT 9180002, 2000, 'till' FROM DUAL");
            // Area 918002, shop 01: one camera on the 1000 entry and three on the 2000 entry, with
            // machine codes and names varied so a lookup can match on either.
            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_EXCHANGE.T_SHOPVIDEO (SHOPVIDEO_ID, EXTRANETDETAIL_ID, SERVERPARTCODE, SHOPCODE, MACHINECODE, MACHINENAME, VIDEO_IP, CHANEL_NAME)
                SELECT 9180011, 9180001, '918002', '01', 'M1', 'M1', '1', 'plain' FROM DUAL
                UNION ALL SELECT 9180012, 9180002, '918002', '01', 'M2', 'front', '2', 'other till' FROM DUAL
                UNION ALL SELECT 9180013, 9180002, '918002', '01', 'M3', 'M1', '', 'named till' FROM DUAL
                UNION ALL SELECT 9180014, 9180002, '918002', '01', 'M1', 'back', '4', 'coded till' FROM DUAL");
            // Of the cameras that match M1 by machine code or name, the one expected is the camera
            // on the 2000 entry whose MACHINECODE is M1.
            Assert.Equal("coded till", ShopVideoHelper.GetShopVideoInfo(_transaction, "918002", "01", "M1", null, null, null, null).ChannelName);
            // front matches only the machine name of the other till camera.
            ShopVideoModel named = ShopVideoHelper.GetShopVideoInfo(_transaction, "918002", "01", "front", null, null, null, null);
            Assert.Equal("other till", named.ChannelName);
            // The camera matched by machine code M3 has an empty VIDEO_IP, which comes back as
            // ChannelIP -1.
            Assert.Equal(-1, ShopVideoHelper.GetShopVideoInfo(_transaction, "918002", "01", "M3", null, null, null, null).ChannelIP);
            // An unknown shop code yields null rather than an empty object.
            Assert.Null(ShopVideoHelper.GetShopVideoInfo(_transaction, "918002", "99", "M1", null, null, null, null));

            _transaction.ExecuteNonQuery(@"INSERT INTO HIGHWAY_SELLDATA.T_ENDACCOUNT (ENDACCOUNT_ID, SERVERPARTCODE, SHOPCODE, MACHINECODE, ENDACCOUNT_STARTDATE, ENDACCOUNT_DATE, CASHIER_NAME)
                VALUES (9180021, '918002', '01', 'M1', TO_DATE('2024/03/05 08:00:00','YYYY/MM/DD HH24:MI:SS'), TO_DATE('2024/03/05 20:00:00','YYYY/MM/DD HH24:MI:SS'), 'cashier')");
            // Passing the settlement id 9180021 makes the result carry an AbnormalityModel for
            // that settlement's time span.
            AbnormalityModel settlement = ShopVideoHelper.GetShopVideoInfo(_transaction, "918002", "01", "M1", null, 1, null, 9180021).AbnormalityModel;
            // The code joins area, shop, machine and the start time as yyyyMMddHHmmss: 918002 + 01
            // + M1 + 20240305080000.
            Assert.Equal("91800201M120240305080000", settlement.Abnormality_Code);
            // The window is widened by 90 seconds on each side: 08:00:00 becomes 07:58:30 and
            // 20:00:00 becomes 20:01:30.
            Assert.Equal(new DateTime(2024, 3, 5, 7, 58, 30), settlement.Abnormality_StartTime);
            Assert.Equal(new DateTime(2024, 3, 5, 20, 1, 30), settlement.Abnormality_EndTime);
        }
    }
}
