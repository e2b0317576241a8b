<?xml version="1.0"?>
<!-- The example host's estimate to an ASC file, in the layout of ASCFileManager -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="us-ascii"/>
  <xsl:template match="/Estimate">NUM_TASKS=<xsl:value-of select="count(Task)"/><xsl:text>&#10;</xsl:text>
    <xsl:for-each select="Task">TASK_NAME=<xsl:value-of select="@Name"/><xsl:text>&#10;</xsl:text>
      <xsl:for-each select="Part">PART_NAME=<xsl:value-of select="@Description"/>
PART_NUMBER=<xsl:value-of select="translate(@Number, 'abcdefghijklmnopqrstuvwxyz', 'ABCDEFGHIJKLMNOPQRSTUVWXYZ')"/>
PART_COST=<xsl:value-of select="@Cost"/>
PART_QUANT=<xsl:value-of select="@Qty"/>
PART_PRICE=<xsl:value-of select="@List"/>
PART_MANUFACTURER=<xsl:value-of select="@Manufacturer"/><xsl:text>&#10;</xsl:text>
      </xsl:for-each>
      <xsl:for-each select="Labor">LABOR_DESCRIPTION=<xsl:value-of select="@Description"/>
LABOR_REGULAR_TIME=<xsl:value-of select="@Hours"/><xsl:text>&#10;</xsl:text>
      </xsl:for-each>
      <xsl:text>&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
