namespace Engine {
    public partial class SingleDealStatistic {
        internal unsafe partial struct sSingleDealStatistic {
            /// <summary>A new record: every field zero.</summary>
            public void Initialize() {
                this = default(sSingleDealStatistic);
            }

            /// <summary>The record owns no other memory.</summary>
            public void Destroy() {
            }

            public void CopySSingleDealStatisticTo(sSingleDealStatistic* destination) {
                *destination = this;
            }
        }
    }
}
