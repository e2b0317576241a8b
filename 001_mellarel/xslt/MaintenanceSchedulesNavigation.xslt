<?xml version="1.0"?>
<!-- The maintenance schedules' navigation: the mileage intervals, then the indicators. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html"/>
  <xsl:param name="paramBaseVehicleId"/>
  <xsl:param name="paramVehicleDescription"/>
  <xsl:template match="/">
    <html>
      <link rel="stylesheet" type="text/css" href="../css/shared.css"/>
      <head><title><xsl:value-of select="$paramVehicleDescription"/></title></head>
      <body>
        <h4>Intervals</h4>
        <xsl:for-each select="//Interval">
          <div class="interval" lookupType="Miles" lookupText="{Value}"><xsl:value-of select="Value"/> miles</div>
        </xsl:for-each>
        <h4>Indicators</h4>
        <xsl:for-each select="//Indicator">
          <div class="indicator" lookupType="Indicator" lookupText="{Value}"><xsl:value-of select="Value"/></div>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
